/*
 * Handles projectile hits: an opposing player that is struck drops any flag it carries, and
 * anything struck that has no movementController destroys the projectile.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Side side;

    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Collision!");
        // A same-side player fails this test but has a movementController, so the else branch
        // leaves the bullet alive.
        if (collision.gameObject.CompareTag("Player") && collision.gameObject.GetComponent<movementController>().side != side)
        {
            // if other player is holding a flag, drop it
            if (collision.gameObject.GetComponent<movementController>().flag != null)
            {
                collision.gameObject.GetComponent<movementController>().flag.GetComponent<Flag>().Reset();
                collision.gameObject.GetComponent<movementController>().hasFlag = false;
                collision.gameObject.GetComponent<movementController>().flag = null;
            }
        }
        else if(collision.gameObject.GetComponent<movementController>() == null)
        {
            Destroy(this.gameObject, 0);
        }
    }
}
