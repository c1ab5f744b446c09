/*
 * Drives the attached Rigidbody from the Vertical and Horizontal input axes, pushing along its
 * local z and twisting about its local y in each physics step.
 */
using UnityEngine;

public class MoveRigidbody : MonoBehaviour
{
    public float speed = 10.0F;
    public float rotationSpeed = 100.0F;

    // Use this for initialization
    void Start()
    {
        
    }
    void FixedUpdate()
    {
        float translation = Input.GetAxis("Vertical") * speed;
        float rotation = Input.GetAxis("Horizontal") * rotationSpeed;
        // Inside FixedUpdate deltaTime is the fixed timestep; full input at 0.02 s gives a force
        // of 0.2.
        translation *= Time.deltaTime;
        rotation *= Time.deltaTime;
        GetComponent<Rigidbody>().AddRelativeForce(0,0,translation);
        GetComponent<Rigidbody>().AddRelativeTorque(0, rotation, 0);
    }
}
