/*
 * Drives a two-wheeled car from input axes: Update reads the input and FixedUpdate applies it to
 * the wheel joints or the body.
 */
using UnityEngine;

public class MotorController : MonoBehaviour {
    
    public float speed = 1500f;
    public float rotationspeed = 15f;
    private float movement;
    private float rotation;
    public WheelJoint2D backwheel;
    public WheelJoint2D frontwheel;
    public Rigidbody2D rb;

    // Use this for initialization
    void Start () {
        
    }
    private bool iscollided;

    // Update is called once per frame
    void Update () {
        
        // Vertical input is negated, so holding up (1) gives a motor speed of -1500 at the default
        // speed.
        movement = -Input.GetAxisRaw("Vertical") * speed;
        rotation = Input.GetAxisRaw("Horizontal") * rotationspeed;

	}

    void FixedUpdate()
    {
        // Without throttle, both motors are released and horizontal input tilts the body;
        // rotationspeed is applied twice, so Horizontal 1 gives -15 × 15 × 0.02 = -4.5 torque at a
        // 0.02 s step.
        if(movement == 0)
        {
            backwheel.useMotor = false;
            frontwheel.useMotor = false;
            rb.AddTorque(-rotation * rotationspeed * Time.fixedDeltaTime);
        }
        else
        {
            backwheel.useMotor = true;
            frontwheel.useMotor = true;

            // Both wheels share one motor that keeps the back wheel's current maximum torque.
            JointMotor2D motor = new JointMotor2D { motorSpeed = movement, maxMotorTorque = backwheel.motor.maxMotorTorque };

            backwheel.motor = motor;
            frontwheel.motor = motor;
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
            {
                iscollided = true;
            }
    }


    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
            {
                iscollided = false;
            }
    }
}
