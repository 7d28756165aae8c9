/*
 * Lets an opposing player pick this flag up by touching it, then keeps it hovering above that
 * player every frame until Reset returns it to where it stood at Start.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Flag : MonoBehaviour
{
    public Side side;

    public float yOffset = 1.5f;

    private Vector3 originPos;
    private GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so Reset always sends the flag back to its position at scene start.
        originPos = this.transform.position;

        GetComponent<BoxCollider>().isTrigger = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            Vector3 pos = target.transform.position;
            pos.y += yOffset;

            this.transform.position = pos;
        }
    }

    public void Reset()
    {
        this.transform.position = originPos;
        target = null;
    }

    private void OnTriggerEnter(Collider other)
    {
        // target == null stops a second player taking a flag that is already being carried.
        if (other.CompareTag("Player") && target == null && other.gameObject.GetComponent<movementController>().side != side) {
            other.gameObject.GetComponent<movementController>().flag = this.gameObject;
            other.gameObject.GetComponent<movementController>().hasFlag = true;
            target = other.gameObject;
        }
    }
}
