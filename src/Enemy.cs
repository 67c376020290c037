using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{

    Transform player;
    NavMeshAgent nav;
    bool isDead;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        nav = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        isDead = GetComponent<EnemyHealth>().getIfDead();
        // A player at zero health is dead, so enemies stop chasing.
        if(isDead || player.GetComponent<CharHealth>().currentHealth <= 0)
        {
            // A disabled agent rejects SetDestination, which is why the else branch is skipped.
            nav.enabled = false;
        }
        else if (!isDead)
        {
            nav.SetDestination(player.position);
        }
    }
}
