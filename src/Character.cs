/*
 * Moves and turns the player's rigidbody each physics step: keyboard axes drive movement on the XZ
 * plane, and a mouse ray against layer 8 sets the facing.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public float speed = 3.0f;
    Vector3 movement;
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // FixedUpdate is called once per Physics update
    void FixedUpdate()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");

        Move(horizontal, vertical);
        Turn();
    }

    void Move(float h, float v)
    {
        movement.Set(h, 0f, v);
        // Normalizing keeps diagonal speed equal to straight speed: input (1,0,1) becomes about
        // (0.707,0,0.707) before scaling; zero input stays zero.
        movement = movement.normalized * speed * Time.deltaTime;

        rb.MovePosition(transform.position + movement);
    }

    void Turn()
    {
        RaycastHit floorHit;
        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out floorHit, Mathf.Infinity, 1 << 8))
        {
            var lookVector = floorHit.point - transform.position;
            // Zeroing y makes the player turn only about the vertical axis.
            lookVector.y = 0;

            var rotation = Quaternion.LookRotation(lookVector);
            rb.MoveRotation(rotation);
        }
    }
}
