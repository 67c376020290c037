/*
 * Removes a fired bullet when it hits layer 9 or an Enemy-tagged object, applying its dmg to that
 * enemy's health first.
 */
using UnityEngine;

public class BulletInteract : MonoBehaviour
{
    public int dmg;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            Destroy(gameObject);
        }
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyHealth>().Damage(dmg);
            Destroy(gameObject);
        }

        Destroy(gameObject, 5f);
    }
}
