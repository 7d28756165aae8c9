/*
 * Fires a bullet prefab when the movementController's fireKey is pressed, along the last direction
 * that controller recorded, at most once per fireDelay seconds.
 */
using UnityEngine;

public class fireControl : MonoBehaviour
{
    public GameObject bullet;
    public float speed = 25f;
    public float fireDelay = 0.25f;

    private movementController movementController;
    private movementController.Direction direction;
    private float timeStamp;

    
    void Start()
    {
        movementController = GetComponent<movementController>();
    }

    // Update is called once per frame
    void Update()
    {
        direction = movementController.direction;

        // timeStamp starts at 0, so the first shot needs Time.time above fireDelay; after a shot
        // at 1.0 s with a delay of 0.25 the next is allowed once Time.time exceeds 1.25.
        if (Input.GetKeyDown(movementController.fireKey) && Time.time > timeStamp + fireDelay) {
            FireInDirection(direction);
            timeStamp = Time.time;
        }
    }

    private void FireInDirection(movementController.Direction dir) {
        switch(dir) {
            case movementController.Direction.Up:
                // Instantiated with no parent so the bullet moves independently of the shooter,
                // then placed at the shooter's position.
                GameObject up = Instantiate(bullet, null, true);
                up.transform.position = this.transform.position;
                Rigidbody rb = up.GetComponent<Rigidbody>();
                // An impulse gives an instant velocity change of speed divided by the bullet's
                // mass along the chosen axis.
                rb.AddForce(Vector3.up * speed, ForceMode.Impulse);
                // Removed after five seconds if nothing destroyed it first, which covers bullets
                // that hit players and so are not destroyed by Bullet.
                Destroy(up, 5);
                break;
            case movementController.Direction.Down:
                GameObject down = Instantiate(bullet, null, true);
                down.transform.position = this.transform.position;
                Rigidbody rb1 = down.GetComponent<Rigidbody>();
                rb1.AddForce(Vector3.down * speed, ForceMode.Impulse);
                Destroy(down, 5);
                break;
            case movementController.Direction.Left:
                GameObject left = Instantiate(bullet, null, true);
                left.transform.position = this.transform.position;
                Rigidbody rb2 = left.GetComponent<Rigidbody>();
                rb2.AddForce(Vector3.left * speed, ForceMode.Impulse);
                Destroy(left, 5);
                break;
            case movementController.Direction.Right:
                GameObject right = Instantiate(bullet, null, true);
                right.transform.position = this.transform.position;
                Rigidbody rb3 = right.GetComponent<Rigidbody>();
                rb3.AddForce(Vector3.right * speed, ForceMode.Impulse);
                Destroy(right, 5);
                break;
        }
    }

}
