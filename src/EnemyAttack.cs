using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public float cd = 0.5f;
    public int dmg = 10;

    GameObject player;
    CharHealth playerHealth;
    bool inRange;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<CharHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // An enemy at zero health is dead and fails this check, so it no longer attacks.
        if (timer >= cd && inRange && GetComponent<EnemyHealth>().currentHealth > 0)
        {
            Attack();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            inRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            inRange = false;
        }
    }

    void Attack()
    {
        // The timer resets only when a hit lands, so once the player reaches zero attacks
        // stop.
        if(playerHealth.currentHealth > 0)
        {
            timer = 0f;

            playerHealth.Damage(dmg);
        }
    }
}
