/*
 * Plays SampleScene through the same text commands the program takes, then checks components,
 * statics and screen texts after each step. NewGame resets the statics that survive scene loads
 * and returns the player, and Enemy drops a live copy of the enemy prefab anywhere. Waits are
 * counted in 0.02 s frames: each fire or rclick takes two frames, and each move or aim takes one.
 * Tests run one at a time because the engine, the input and the game's counters are all static.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Through the example's builder, with the statics that outlive scenes as at program start.
    static GameObject NewGame()
    {
        Input.axes.Clear();
        Input.mousePosition = default;
        SampleScene.Load();
        RoundTime.timeLeft = 60f;
        Spawnmanager.addDmg = Spawnmanager.addHealth = ScoringScript.money = 0;
        Engine.Frame();
        return GameObject.FindGameObjectWithTag("Player");
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) SampleScene.Command(command);
    }

    static T[] All<T>() => Object.FindObjectsOfType<T>();

    /// <summary>
    /// The copy joins the object list at once and gets its Start on the next frame.
    /// </summary>
    static GameObject Enemy(float x, float z) => Object.Instantiate(All<Spawnmanager>()[0].enemy, new Vector3(x, 0, z), default);

    [Fact]
    public void EnemiesSpawnEveryThreeSecondsAtSpawnPointsWithTheRoundsBonuses()
    {
        NewGame();
        Spawnmanager.addDmg = 5;
        Spawnmanager.addHealth = 10;
        Play("wait 2.9");
        Assert.Empty(All<Enemy>());
        Play("wait 0.1");
        var first = Assert.Single(All<Enemy>());
        // The first enemy stands on one of the four spawn points.
        Assert.Contains(All<Spawnmanager>()[0].spawnPoints, p => (p.position - first.transform.position).magnitude < 0.01f);
        Play("wait 0.02");
        // These are read one frame after the spawn, once the copy has had its Start.
        Assert.Equal((15, 20), (first.GetComponent<EnemyAttack>().dmg, first.GetComponent<EnemyHealth>().currentHealth));
        Play("wait 18");
        // About 21 s have passed, enough for seven three-second spawns, yet only five enemies
        // exist.
        Assert.Equal(5, All<Enemy>().Length);
    }

    [Fact]
    public void KillingTheRoundsEnemiesEndsItAndRightClickStartsAHarderRoundWithOneMoreKill()
    {
        NewGame();
        Play("wait 1", "rclick");
        // One second off the 60 shows as 59, and the first round's total is 5.
        Assert.Equal(("59", 5), (SampleScene.time.text, Spawnmanager.total));
        // Setting the kill count to the round's total ends the round without any fighting.
        RoundTime.curKills = 5;
        Play("wait 0.02");
        Assert.Equal("Round 1 Over, Right Click to Continue", SampleScene.message.text);
        var stopped = SampleScene.time.text;
        Play("wait 1");
        // The clock stands still between rounds.
        Assert.Equal(stopped, SampleScene.time.text);
        Play("rclick");
        Assert.Equal(("60", 6), (SampleScene.time.text, Spawnmanager.total));

        // Continuing from round 5 raises enemy damage, from round 10 also their health.
        for (int round = 2; round <= 10; round++)
        {
            Assert.Equal(round <= 5 ? 0 : 5, Spawnmanager.addDmg);
            // Each pass ends the round by matching kills to its total and then continues.
            RoundTime.curKills = Spawnmanager.total;
            Play("rclick");
        }
        Assert.Equal((10, 10), (Spawnmanager.addDmg, Spawnmanager.addHealth));
        Assert.Equal("Enemy Damage increased by 5\nEnemy Health increased by 10", SampleScene.message.text);
    }

    [Fact]
    public void TimeoutOrDeathEndsTheGameAndRightClickAfterEitherReloadsTheScene()
    {
        NewGame();
        // 0.01 s runs out within the first 0.02 s frame.
        RoundTime.timeLeft = 0.01f;
        Play("wait 0.1");
        Assert.Equal("Game Over\nScore: 0 after 1 rounds\nRight click to restart", SampleScene.message.text);
        Play("rclick");
        Assert.Equal(("60", 5), (SampleScene.time.text, Spawnmanager.total));

        // A second game checks the death path and what a reload keeps.
        var player = NewGame();
        Spawnmanager.addDmg = Spawnmanager.addHealth = ScoringScript.score = ScoringScript.money = 20;
        player.GetComponent<CharHealth>().Damage(100);
        Play("wait 0.1");
        Assert.StartsWith("Game Over\nScore: 20 after 1 rounds", SampleScene.message.text);
        var log = new System.IO.StringWriter();
        // Debug.Log writes to the console, so this capture holds the reload's log line.
        System.Console.SetOut(log);
        Play("rclick");
        Assert.Contains("Reloaded", log.ToString());
        Assert.Equal(("100", "Score: 0"), (SampleScene.health.text, SampleScene.score.text));
        // The bonuses go back to 0 on reload, while money keeps its 20.
        Assert.Equal((0, 0, 20), (Spawnmanager.addDmg, Spawnmanager.addHealth, ScoringScript.money));
    }

    [Fact]
    public void AxesMoveThePlayerAtItsSpeedStraightOrDiagonally()
    {
        var player = NewGame();
        Play("move 1 0", "wait 1");
        var straight = player.transform.position;
        // move adds one frame to wait's 50: 51 frames of 0.02 s make 1.02 s, and 3.06 over 1.02 is
        // 3 units a second.
        Assert.Equal(3.06f, straight.x, 3);
        Play("move 1 1", "wait 1");
        var diagonal = player.transform.position - straight;
        // The diagonal covers the same distance, split evenly between x and z, so pressing both
        // axes does not make the player faster.
        Assert.Equal(3.06f, diagonal.magnitude, 3);
        Assert.Equal(diagonal.x, diagonal.z, 3);
    }

    [Fact]
    public void PlayerFacesTheAimedFloorPointAndKeepsItsFacingOffTheFloor()
    {
        var player = NewGame();
        // The camera ray for screen point (0, -5) meets the floor at world z -5, behind the
        // player's default +z facing.
        Play("aim 0 -5");
        Assert.Equal(-1f, player.transform.forward.z, 3);
        // Screen x 10.5 lies past the floor's edge at 10, over a wall, and the facing stays on -z.
        Play("aim 10.5 0");
        Assert.Equal(-1f, player.transform.forward.z, 3);
    }

    [Fact]
    public void FireLaunchesABulletFromAheadOfThePlayerOncePerCooldown()
    {
        var player = NewGame();
        Play("aim 5 0", "wait 0.5", "fire");
        var bullet = Assert.Single(All<BulletInteract>()).transform;
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        // One unit ahead, then one 0.02 s step at 20 units a second.
        Assert.Equal(1.4f, bullet.position.x, 3);
        // Fired again at once, the gun adds no new bullet, and the first bullet moves two more
        // frames: 1.4 + 2 × 0.4 = 2.2.
        Play("fire");
        Assert.Single(All<BulletInteract>());
        Assert.Equal(2.2f, bullet.position.x, 3);
    }

    [Fact]
    public void BulletsHurtEnemiesAndGoOnWallsOrFiveSecondsAfterAnyOtherHit()
    {
        NewGame();
        var enemy = Enemy(4, 0).GetComponent<EnemyHealth>();
        // Placed at y 0, this bullet's 0.2 box dips 0.1 into the floor, whose top is at 0, so it
        // touches the floor at once and stays at rest.
        var still = Object.Instantiate(All<Shooting>()[0].bullet, new Vector3(-3, 0, 6), default).GetComponent<BulletInteract>();
        Play("aim 5 0", "wait 0.5", "fire", "wait 0.3");
        // One hit has left the enemy at 5.
        Assert.Equal(5, enemy.currentHealth);
        Assert.Same(still, Assert.Single(All<BulletInteract>()));
        // Fired at the wall, which is 0.5 s away, and watched until the still one is nearly 5 s old.
        Play("aim 0 -5", "wait 0.5", "fire", "wait 3.3");
        Assert.Same(still, Assert.Single(All<BulletInteract>()));
        Play("wait 0.4");
        // The extra 0.4 s carries the still bullet past five seconds, and it is gone.
        Assert.Empty(All<BulletInteract>());
    }

    [Fact]
    public void HitEnemiesFlashRedAndAtZeroTurnTriggerSinkAndGoWhileScoreAndItsTextRise()
    {
        NewGame();
        var enemy = Enemy(5, 5);
        Play("wait 0.02");
        var material = enemy.GetComponent<Renderer>().material;
        // Damage turns the enemy red at once; a second later it has nearly faded back to white.
        enemy.GetComponent<EnemyHealth>().Damage(5);
        Assert.Equal(Color.red, material.color);
        Play("wait 1");
        Assert.InRange(material.color.g, 0.9f, 0.99f);
        enemy.GetComponent<EnemyHealth>().Damage(5);
        // The killing hit turns the enemy's body collider into a trigger.
        Assert.True(enemy.GetComponent<SphereCollider>().isTrigger);
        Play("wait 1.9");
        // By now the kill shows as 10 score and 10 money and counts toward the round.
        Assert.Equal(("Score: 10", 10, 1), (SampleScene.score.text, ScoringScript.money, RoundTime.curKills));
        // The enemy has sunk to between 4 and 5 below the floor, and 0.2 s later it is gone.
        Assert.InRange(enemy.transform.position.y, -5f, -4f);
        Play("wait 0.2");
        Assert.DoesNotContain(enemy.GetComponent<Enemy>(), All<Enemy>());
    }

    [Fact]
    public void EnemiesChaseThePlayerUntilTheyOrThePlayerDie()
    {
        var player = NewGame();
        var dying = Enemy(8, 0).transform;
        var chasing = Enemy(-8, 0).transform;
        Play("wait 0.5");
        // Moving from -8 toward the player at 2.5 units a second, the enemy covers about 1.25 in
        // 0.5 s, which leaves x near -6.75.
        Assert.InRange(chasing.position.x, -6.8f, -6.6f);
        dying.GetComponent<EnemyHealth>().Damage(10);
        player.GetComponent<CharHealth>().Damage(100);
        Play("wait 0.02");
        var stopped = (dying.position.x, chasing.position.x);
        Play("wait 0.5");
        // With one enemy and the player both dead, neither enemy moves.
        Assert.Equal(stopped, (dying.position.x, chasing.position.x));
    }

    [Fact]
    public void EnemyInRangeHitsEveryHalfSecondWhileItAndThePlayerLive()
    {
        var player = NewGame();
        var health = player.GetComponent<CharHealth>();
        var enemy = Enemy(1, 0);
        // At x 1 the enemy's reach box already covers the player: two hits in 1.1 s take 20, which
        // is 10 a hit.
        Play("wait 1.1");
        Assert.Equal(80, health.currentHealth);
        player.transform.position = new Vector3(6, 0, 0);
        Play("wait 1");
        Assert.Equal(80, health.currentHealth);
        enemy.GetComponent<EnemyHealth>().Damage(10);
        // A dead enemy does not hit, even with the player standing on it.
        player.transform.position = enemy.transform.position;
        Play("wait 1");
        Assert.Equal(80, health.currentHealth);
        health.Damage(70);
        Enemy(6, 0);
        Play("wait 1.5");
        // A living enemy takes the remaining 10 within 1.5 s.
        Assert.Equal(0, health.currentHealth);
    }

    [Fact]
    public void HitsLowerHealthAndFlashAndAtZeroThePlayerCanNoLongerMove()
    {
        var player = NewGame();
        var health = player.GetComponent<CharHealth>();
        health.Damage(10);
        Play("wait 0.02");
        // One frame after a hit of 10, the text, the slider and the flash all show it.
        Assert.Equal(("90", 90f, health.flashColor), (SampleScene.health.text, health.slider.value, health.damageImage.color));
        Play("wait 1");
        // The flash fades to clear within a second.
        Assert.InRange(health.damageImage.color.a, 0f, 0.01f);
        health.Damage(90);
        Play("move 1 0", "wait 1");
        // At 0 health, a second of input leaves x at 0, and the flash no longer fades.
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal(health.flashColor, health.damageImage.color);
    }
}
