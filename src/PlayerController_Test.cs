/*
 * Reads key presses in Update into flags that FixedUpdate consumes, pushing the Rigidbody with
 * horizontal axis force, a Space-triggered upward impulse and Z-gated sideways dash impulses.
 */
using UnityEngine;

public class PlayerController_Test : MonoBehaviour
{
    public float speed;
    public int force;
    public float dashForce;
    public float dashWait;

    Rigidbody rb;
    bool jump;
    bool dash;
    bool dashRight;
    bool dashLeft;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Latched here because GetKeyDown is true only for the frame of the press, which a
        // FixedUpdate step might not fall on.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            jump = true;
        }

        // GetKey rather than GetKeyDown, so holding Z keeps the dash flag set.
        if (Input.GetKey(KeyCode.Z)) 
        {
            dash = true;
        }

        if (Input.GetKeyDown(KeyCode.D)) dashRight = true;
        if (Input.GetKeyDown(KeyCode.A)) dashLeft = true;
    }

    void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis ("Horizontal");

        Vector3 movement = new Vector3 (moveHorizontal, 0.0f, 0.0f);

        rb.AddForce (movement * speed);

        if(jump == true)
        {
            // Cleared before the impulse so one press gives one jump.
            jump = false;
            rb.AddForce(0.0f, force, 0.0f, ForceMode.Impulse);
        }

        if(dash == true) //Failed attempt at a dash function
        {

            if(dashRight == true)
            {
                dash = false;
                rb.AddForce(dashForce, 0, 0, ForceMode.Impulse);
                while(dash == false)
                {
                    dashWait -= 1;
                    if(dashWait == 0)
                    {
                        dash = true;
                    }
                    break;
                }

                
            }

            if(dashLeft == true)
            {
                dash = false;
                rb.AddForce(-dashForce, 0, 0, ForceMode.Impulse);

                while(dash == false)
                {
                    dashWait -= 1;
                    if(dashWait == 0)
                    {
                        dash = true;
                    }
                    break;
                }

                
            }

        }
        // Direction presses are dropped after each physics step, so a dash needs A or D pressed
        // while Z is held.
        dashRight = dashLeft = false;

    }
}
