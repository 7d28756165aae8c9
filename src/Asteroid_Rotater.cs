using UnityEngine;

public class Asteroid_Rotater : MonoBehaviour
{
    public float tumble;

    // Update is called once per frame
    void Update()
    {
        // Multiplying by deltaTime makes tumble a rate in degrees per second around the Z axis.
        transform.Rotate(new Vector3(0, 0, tumble * Time.deltaTime));
    }
}
