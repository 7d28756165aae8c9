/*
 * Moves the object up and down in world space between limitDown and limitUp at hoverSpeed.
 */
using UnityEngine;

public class PlatformHover : MonoBehaviour
{
    public float limitUp;
    public float limitDown;
    public float hoverSpeed;

    private Vector3 movement;

    private int hoverDirection = 1;

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        // Direction flips only after a limit is crossed, so the platform overshoots by up to one
        // step, hoverSpeed × deltaTime.
        if(pos.y > limitUp)
        {
            hoverDirection = -1;
        } else if(transform.position.y < limitDown)
        {
            hoverDirection = 1;
        }

        movement = Vector3.up * hoverDirection * hoverSpeed * Time.deltaTime;
        transform.Translate(movement, Space.World);
    }
}
