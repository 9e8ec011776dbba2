/*
 * Drives one wheel of the player car. It tracks whether the wheel touches a Ground-tagged
 * collider, and only then pushes it left or right from A/D keys or the touched screen half. Update
 * records the direction of travel from the change in x between frames, and the drive methods use
 * it to add braking force when the push opposes that motion. Speeds are copied once from the
 * Player's CarControll in Awake, so later changes reach the wheel only through the setters.
 */
using UnityEngine;

public class CarWheel : MonoBehaviour {

    private Rigidbody2D rigid;

    private float movespeed;
    private float maxspeed;
    private float breakspeed;

    private bool iscollided;

    private bool movingleft;
    private Vector3 oldposition;

    // Use this for initialization
    void Awake () {
        rigid = gameObject.GetComponent<Rigidbody2D>();
        GameObject player = GameObject.FindGameObjectWithTag("Player").gameObject;

        movespeed = player.transform.GetComponent<CarControll>().movespeed;
        maxspeed = player.transform.GetComponent<CarControll>().maxspeed;
        breakspeed = player.transform.GetComponent<CarControll>().breakspeed;
        oldposition = transform.position;
    }

    // Update is called once per frame
    void Update () {

        // If x has not changed, movingleft keeps its previous value.
        if (transform.position.x > oldposition.x)
        {
            movingleft = false;
        }

        if (transform.position.x < oldposition.x)
        {
            movingleft = true;
        }

        oldposition = transform.position;

    }

    //Drive the wheel while it touches the ground
    void FixedUpdate () {
        // Returns early when the game is over or the wheel is in the air, so an airborne wheel
        // gets no drive force.
        if (Camera.main.GetComponent<LevelControll>().gameover || !iscollided)
        {
            return;
        }

        // Key A takes priority over D, and keys take priority over touch.
        if (Input.GetKey(KeyCode.A))
        {
            driveLeft();
        }
        else if (Input.GetKey(KeyCode.D))
        {
            driveRight();
        }
        else if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.position.x < Screen.width / 2)
            {
                driveLeft();
            }
            else if (touch.position.x > Screen.width / 2)
            {
                driveRight();
            }
        }
    }

    //Push to the left, braking harder while still rolling right
    private void driveLeft() {
        // Above maxspeed the velocity is scaled back to exactly maxspeed and no force is added
        // that step.
        if (rigid.velocity.magnitude > maxspeed)
        {
            rigid.velocity = rigid.velocity.normalized * maxspeed;
        }
        else if (!movingleft)
        {
            // While the wheel is still rolling right, breakspeed is added to the push so reversing
            // works as braking. For example, with movespeed 50 and breakspeed 100 the force is 150
            // to the left.
            rigid.AddForce(Vector2.right * -(movespeed + breakspeed));
        }
        else
        {
            rigid.AddForce(Vector2.right * -movespeed);
        }
    }

    //Push to the right, braking harder while still rolling left
    private void driveRight() {
        if (rigid.velocity.magnitude > maxspeed)
        {
            rigid.velocity = rigid.velocity.normalized * maxspeed;
        }
        else if (movingleft)
        {
            rigid.AddForce(Vector2.right * (movespeed + breakspeed));
        }
        else
        {
            rigid.AddForce(Vector2.right * movespeed);
        }
    }

    //Set the Movespeed
    public void setMoveSpeed(float speed) {
        movespeed = speed;
    }

    public float getMoveSpeed() {
        return movespeed;
    }

    //Set the Max Speed
    public void setMaxSpeed(float speed) {
        maxspeed = speed;
    }

    public float getMaxSpeed() {
        return maxspeed;
    }

    //GET the iscollided Variable to check is if the wheel is collided with a collider which is tagged as "Ground"
    public bool getIsCollided() {
        return iscollided;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            iscollided = true;
            // A ground-hit particle is spawned at the wheel on every new contact with Ground.
            GameObject particle = (GameObject)Resources.Load("Prefabs/Particles/Ground_Coll", typeof(GameObject));
            Instantiate(particle, transform.position, particle.transform.rotation);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            iscollided = false;
        }
    }

    /// <summary>
    /// This restores the contact flag when leaving one Ground collider has cleared it while the
    /// wheel still rests on another.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.transform.tag == "Ground" && !iscollided){
            iscollided = true;
        }
    }
}
