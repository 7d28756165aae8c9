/*
 * Pushes the Rigidbody each physics step by the horizontal and vertical input axes, mapped to x
 * and z, times speed.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed;

    // Called every fixed framerate frame
    void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        Vector3 movement = new Vector3(moveHorizontal, 0.0f, moveVertical);
        GetComponent<Rigidbody>().AddForce(movement * speed);
    }
}
