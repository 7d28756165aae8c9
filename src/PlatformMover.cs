/*
 * Slides the object back and forth along world x between limitLeft and limitRight, reversing once
 * it passes either limit.
 */
using UnityEngine;

public class PlatformMover : MonoBehaviour
{
    public float limitRight;
    public float limitLeft;
    public float speed;

    private Vector3 movement;

    private int direction = 1;


    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        if(pos.x > limitRight)
        {
            direction = -1;
        } else if(transform.position.x < limitLeft)
        {
            direction = 1;
        }

        // Scaled by deltaTime so the rate is speed units per second at any frame rate.
        movement = Vector3.right * direction * speed * Time.deltaTime;
        transform.Translate(movement, Space.World);
    }
}
