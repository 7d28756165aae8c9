/*
 * Scores a capture when a player carrying a flag enters the trigger of its own side's base: the
 * flag returns to its start, the player's flag fields clear and the GameManager adds a point for
 * that side.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Base : MonoBehaviour
{
    public Side side;

    private movementController movementC;

    void Start()
    {
        GetComponent<BoxCollider>().isTrigger = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && other.GetComponent<movementController>().side == side && other.GetComponent<movementController>().hasFlag) {
            other.GetComponent<movementController>().flag.GetComponent<Flag>().Reset();
            other.GetComponent<movementController>().hasFlag = false;
            other.GetComponent<movementController>().flag = null;

            GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().AddScore(side);
        }

    }
}
