// The engine's part: builds SampleScene in code, runs frames, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Load already runs the frame that builds the scene; this second frame runs each new behaviour's
// Start, so the first screen is printed from a started scene.
SampleScene.Load();
Engine.Frame();
Console.WriteLine(SampleScene.Help + "\n" + SampleScene.Screen());
// Reads until input ends, when ReadLine gives null, and prints the screen or the help for each
// line.
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(SampleScene.Command(line));

public static class SampleScene
{
    public const string Help = "Commands: move H V | aim X Y | fire | rclick | wait S";
    /// <summary>
    /// Build sets these on every load, so after a reload they point at the new scene's texts;
    /// Screen and the tests read them.
    /// </summary>
    public static Text time, score, health, message;

    // Built at the end of this frame, started on the next.
    public static void Load()
    {
        // Because Build is registered under this name, any later LoadScene of it, such as a
        // reload, runs Build again on an emptied object list.
        SceneManager.scenes["SampleScene"] = Build;
        SceneManager.LoadScene("SampleScene");
        // LoadScene only records the name; this frame clears the objects and calls Build at its
        // end.
        Engine.Frame();
    }

    static void Build()
    {
        // The camera sits 20 above the floor and carries the tag that Camera.main looks up, so
        // each screen point becomes a straight-down ray.
        Make("Main Camera", new Vector3(0, 20, 0), "MainCamera").AddComponent<Camera>();
        // The floor's top is at y 0 (centre -0.5, height 1), and the walls' inner faces are at x
        // and z of ±10 (centre ±10.5, thickness 1); raycast masks filter on these layer numbers.
        Box("Floor", 8, new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
        foreach (var side in new[] { 10.5f, -10.5f })
        {
            Box("Wall", 9, new Vector3(side, 0, 0), new Vector3(1, 2, 22));
            Box("Wall", 9, new Vector3(0, 0, side), new Vector3(22, 2, 1));
        }

        // Prefabs are kept out of the object list, so no frame, physics step or search sees them
        // until Instantiate makes a live copy.
        var bullet = new GameObject("Bullet", true);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        bullet.AddComponent<BulletInteract>();

        var enemy = new GameObject("Enemy", true) { tag = "Enemy" };
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<SphereCollider>();
        // A second box, a trigger, marks reach: against the player's 1-unit box it overlaps once
        // the centres are under 1.5 apart on both x and z. GetComponent<Collider>() on the enemy
        // still returns the SphereCollider, because it was added first.
        var range = enemy.AddComponent<Collider>();
        range.isTrigger = true;
        range.size = new Vector3(2, 1, 2);
        enemy.AddComponent<NavMeshAgent>().speed = 2.5f;
        enemy.AddComponent<Renderer>();
        enemy.AddComponent<Enemy>();
        enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<EnemyAttack>();

        var player = Make("Player", default, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<Character>();
        var charHealth = player.AddComponent<CharHealth>();
        var shooting = player.AddComponent<Shooting>();
        shooting.bullet = bullet;
        shooting.speed = 1000f;
        player.AddComponent<AudioSource>();
        // The same Text goes to CharHealth and to the static health field that Screen reads.
        charHealth.healthNum = health = new GameObject("Health").AddComponent<Text>();
        charHealth.slider = new GameObject("Health Slider").AddComponent<Slider>();
        charHealth.damageImage = new GameObject("Damage Image").AddComponent<Image>();

        var spawnmanager = new GameObject("Spawnmanager").AddComponent<Spawnmanager>();
        spawnmanager.enemy = enemy;
        // This makes four spawn points, one near each corner: (-8,-8), (-8,8), (8,-8) and (8,8).
        spawnmanager.spawnPoints = new[] { -8, 8 }.SelectMany(x => new[] { -8, 8 }, (x, z) => Make("Spawn Point", new Vector3(x, 0, z)).transform).ToArray();
        message = new GameObject("Round Message").AddComponent<Text>();
        time = new GameObject("Time").AddComponent<Text>();
        var roundTime = time.gameObject.AddComponent<RoundTime>();
        roundTime.charHealth = charHealth;
        roundTime.gg = message;
        score = new GameObject("Score").AddComponent<Text>();
        score.gameObject.AddComponent<ScoringScript>();
    }

    static GameObject Make(string name, Vector3 position, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        return made;
    }

    static void Box(string name, int layer, Vector3 position, Vector3 size)
    {
        var box = Make(name, position);
        box.layer = layer;
        box.AddComponent<Collider>().size = size;
    }

    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var n = words.Skip(1).Select(w => float.TryParse(w, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        // The key is the command word plus the number of arguments, so "aim 3 4" gives "aim2". An
        // argument that is not a number becomes NaN and sends the line to Help, as do a wrong
        // argument count and an empty line, which gives "0".
        switch (n.Contains(float.NaN) ? "" : words.FirstOrDefault() + n.Length)
        {
            case "move2":
                (Input.axes["Horizontal"], Input.axes["Vertical"]) = (n[0], n[1]);
                break;
            case "aim2":
                Input.mousePosition = new Vector3(n[0], n[1], 0);
                break;
            case "fire0":
            case "rclick0":
                // The button is down for exactly one frame and cleared after it, so
                // GetMouseButtonDown is true on that frame only; with the frame below, fire and
                // rclick each run two frames.
                Input.mouseButtons[words[0] == "fire" ? 0 : 1] = true;
                Engine.Frame();
                Array.Clear(Input.mouseButtons);
                break;
            case "wait1":
                // Runs Frames(S) frames and at least one, so "wait 1" is 50 frames; it returns
                // before the extra frame below.
                Engine.Run(n[0]);
                return Screen();
            default:
                return Help;
        }
        // move and aim only set input; this frame lets the scripts act on it.
        Engine.Frame();
        return Screen();
    }

    public static string Screen()
    {
        var screen = $"Time {time.text} | {score.text} | Health {health.text}\n";
        // A message that has faded to near-zero alpha is left off the screen.
        if (message.color.a > 0.01f) screen += message.text + "\n";
        // Lists each live object that has a Rigidbody; prefabs are not in the object list, so they
        // never appear.
        foreach (var body in UnityEngine.Object.FindObjectsOfType<Rigidbody>()) screen += body.gameObject.name + " " + body.transform.position + "\n";
        return screen;
    }
}
