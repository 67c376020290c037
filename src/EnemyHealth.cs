/*
 * Holds an enemy's health, tints its material red on each hit and fades it back to white, and on
 * death adds to the static kill, score and money counters. Death turns the collider into a
 * trigger, switches off navigation and physics, and sinks the object until it is destroyed two
 * seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyHealth : MonoBehaviour
{
    public int currentHealth;
    public int startingHealth = 10;
    public float sinkSpeed = 2.5f;
    public int score = 10;
    public float colerp = 3f;

    SphereCollider scollider;

    Material mat;

    bool isDamaged;
    bool isDead;
    bool isSinking;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = startingHealth;
        scollider = GetComponent<SphereCollider>();
        // Reading .material gives this renderer its own material copy, so tinting one enemy leaves
        // others alone; OnDestroy frees that copy.
        mat = gameObject.GetComponent<Renderer>().material;

        mat.color = Color.white;

        isDead = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isSinking)
        {
            transform.Translate(-Vector3.up * sinkSpeed * Time.deltaTime);
        }

        mat.color = Color.Lerp(mat.color, Color.white, colerp * Time.deltaTime);
    }

    public void Damage(int dmg)
    {
        mat.color = Color.red;

        currentHealth -= dmg;
        if(currentHealth <= 0)
        {
            isDead = true;
            scollider.isTrigger = true;
            ++RoundTime.curKills;
            StartSinking();
            // Score grows by the enemy's starting health and money by its score field; with
            // defaults each adds 10.
            ScoringScript.score += startingHealth;
            ScoringScript.money += score;
        }
    }

    public void StartSinking()
    {
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        isSinking = true;
        Destroy(gameObject, 2f);
    }

    public bool getIfDead()
    {
        return isDead;
    }

    void OnDestroy()
    {
        Destroy(mat);
    }
}
