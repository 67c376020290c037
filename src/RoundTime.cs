/*
 * Runs the round loop: counts down a shared timer shown in this object's Text, and ends a round
 * when time runs out, kills reach the target or the player dies. After a won round a right click
 * raises the kill target by one, refills the timer and, every fifth or tenth round, raises the
 * enemy damage or health bonus that Spawnmanager applies. After a loss a right click reloads the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RoundTime : MonoBehaviour
{
    /// <summary>
    /// Static so Spawnmanager can read it; statics keep their value across a scene reload, so
    /// OnLevelFinishedLoading sets it back.
    /// </summary>
    public static float timeLeft = 60f;
    public static int curKills;
    public CharHealth charHealth;
    public Shooting shootParams;
    public EnemyAttack eAttack;
    public EnemyHealth eHealth;
    public Enemy prefab;

    Text text;

    int round = 1;
    int totalKills;
    public Text gg;
    bool isOver;
    Color cLerp;

    // Start is called before the first frame update
    void Start()
    {
        isOver = false;
        text = gameObject.GetComponent<Text>();
        text.text = timeLeft.ToString();
        // Copies the spawn count as this round's kill target, so Spawnmanager.Start must already
        // have set it.
        totalKills = Spawnmanager.total;
        curKills = 0;
        cLerp = Color.clear;
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "" + Mathf.Round(timeLeft);

        if (!isOver)
        {
            gg.color = Color.Lerp(gg.color, Color.clear, 2f * Time.deltaTime);
            timeLeft -= Time.deltaTime;
        }

        if (timeLeft <= 0f || curKills == totalKills || charHealth.currentHealth <= 0)
        {
            isOver = true;
            gg.color = Color.black;
            

            gg.text = "Round " + round + " Over, Right Click to Continue";
            // Continuing needs time left and a living player, so only a round won by kills passes.
            if (Input.GetMouseButton(1) && timeLeft > 0f && charHealth.currentHealth > 0)
            {
                ++totalKills;
                Spawnmanager.total = totalKills;
                timeLeft = 60f;
                curKills = 0;
                // Round 10 passes both checks and shows both lines; round 5 shows only the damage
                // line.
                if (round % 5 == 0)
                {
                    gg.text = "Enemy Damage increased by 5";
                    Spawnmanager.addDmg += 5;
                }
                if (round % 10 == 0)
                {
                    gg.text += "\nEnemy Health increased by 10";
                    Spawnmanager.addHealth += 10;
                }
                ++round;
                isOver = false;
            }
            if (charHealth.currentHealth <= 0 || timeLeft <= 0f)
            {
                gg.text = "Game Over\nScore: " + ScoringScript.score + " after " + round + " rounds\nRight click to restart";
                if(Input.GetMouseButton(1))
                {
                    SceneManager.LoadScene("SampleScene");
                    OnLevelFinishedLoading();

                }
            }
            
        }
    }

    void OnLevelFinishedLoading()
    {
        Debug.Log("Reloaded");
        timeLeft = 60f;
        Spawnmanager.addDmg = 0;
        Spawnmanager.addHealth = 0;
    }
}
