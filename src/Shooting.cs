using UnityEngine;

public class Shooting : MonoBehaviour
{
    public GameObject bullet;
    public float speed;
    public float cd = 0.5f;
    public int playerDamage = 5;

    Rigidbody rb;
    bool shooting;
    float timer;

    AudioSource audioSrc;
    Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        audioSrc = gameObject.GetComponent<AudioSource>();
        timer = 0f;
        shooting = false;

        offset = new Vector3(0, 0, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // GetMouseButtonDown is true only on the press frame, so it is read in Update and latched
        // for FixedUpdate; holding the button fires no more shots.
        if (Input.GetMouseButtonDown(0) && timer >= cd)
        {
            shooting = true;
           
        }
    }

    /// <summary>
    /// Shooting happens here, in the physics step, so the force is applied to the new bullet's
    /// rigidbody there.
    /// </summary>
    private void FixedUpdate()
    {
        if (shooting)
        {
            Shoot();
             
        }
    }

    void Shoot()
    {
        
        audioSrc.Play();
        timer = 0;

        GameObject pellet = Instantiate(bullet, transform.position + transform.forward, transform.rotation);

        pellet.GetComponent<BulletInteract>().dmg = playerDamage;

        rb = pellet.GetComponent<Rigidbody>();

        rb.AddForce(transform.forward * speed);

        shooting = false;
    }
}
