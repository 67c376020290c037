/*
 * Spawns an enemy at a random spawn point every spawnTime seconds while the round timer runs,
 * adding the static round bonuses to its damage and starting health; static total counts spawns
 * left this round.
 */
using UnityEngine;

public class Spawnmanager : MonoBehaviour
{
    public Transform[] spawnPoints;
    public static int total;
    public static int addDmg;
    public static int addHealth;
    public float spawnTime = 3f;

    public GameObject enemy;

    // Start is called before the first frame update
    void Start()
    {
        total = 5;
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Spawn()
    {
        // At zero remaining, spawning pauses until RoundTime raises total for the next round.
        if(RoundTime.timeLeft > 0 && total != 0)
        {
            int spawnIndex = Random.Range(0, spawnPoints.Length);

            GameObject clone = Instantiate(enemy, spawnPoints[spawnIndex].position, spawnPoints[spawnIndex].rotation);
            clone.GetComponent<EnemyAttack>().dmg += addDmg;
            clone.GetComponent<EnemyHealth>().startingHealth += addHealth;
            --total;
        }
        
    }
}
