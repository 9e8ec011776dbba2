/*
 * Controls the player's car. In Start it shows the crate matching the saved crate size, prepares
 * that crate's bottles, and raises speed, braking, rotation and suspension values by the saved
 * upgrade levels. The CarWheel components on the first two children of wheels report ground
 * contact. While both wheels are off the ground, FixedUpdate turns A/D keys or screen-half touches
 * into torque. The first wheel contact releases bottles that were held kinematic. Trigger contacts
 * move Bottle colliders into the crate and show the game-over text for GameOver or Danger tags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CarControll : MonoBehaviour {
    /// <summary>
    /// The public speed values are base values from the inspector, and Start adds the upgrade
    /// bonuses on top of them.
    /// </summary>
    public float rotatespeed = 2.0f;
    public float movespeed = 50.0f;
    public float maxspeed = 10.0f;
    public float breakspeed = 100;

    private int bottle_nr;

    public GameObject arrow;
    public GameObject wheels;
    private GameObject wheel1;
    private GameObject wheel2;
    public GameObject crates;
    private GameObject beerbottles;
    private int bottles_child_nr;
    private bool arrow_active;

    public float mass;
    public float add_speed;
    public float add_rot;
    public float add_brake;
    public float add_stab;

    private int lvl_speed;
    private int lvl_rot;
    private int lvl_brake;
    private int lvl_stab;
    private int lvl_crate;

    private int cratesize;
    public bool firstcollision;

    // Use this for initialization
    void Start () {
        firstcollision = false;
        int carnr = SaveControll.Currcar;

        cratesize = SaveControll.Cratesize;
        // Crate children are indexed by the saved crate size, so a Cratesize of 2 selects the
        // third child as the active crate.
        beerbottles = crates.transform.GetChild(cratesize).gameObject;
        beerbottles.gameObject.SetActive(true);
        Debug.Log(beerbottles.name); 
        wheel1 = wheels.transform.GetChild(0).gameObject;
        wheel2 = wheels.transform.GetChild(1).gameObject;

        // With startwithbottles every bottle is made kinematic so it stays in the crate until
        // Update releases it at the first ground contact. Otherwise all bottles start hidden and
        // are revealed later through setActiveBottle.
        if (!GameControll.startwithbottles)
        {
            for (int i = beerbottles.transform.childCount - 1; i >= 0; i--)
            {
                beerbottles.transform.GetChild(i).gameObject.SetActive(false);
            }
        } else
        {
            for (int i = 0; i < beerbottles.transform.childCount; i++)
            {
                beerbottles.transform.GetChild(i).GetComponent<Rigidbody2D>().isKinematic = true;
            }
        }
        bottle_nr = 0;
        mass = this.GetComponent<Rigidbody2D>().mass;

        lvl_speed = SaveControll.Upgrade_speed;
        lvl_rot = SaveControll.Upgrade_rot;
        lvl_stab = SaveControll.Upgrade_stab;
        lvl_brake = SaveControll.Upgrade_brake;
        lvl_crate = SaveControll.Cratesize;

        // Each bonus grows linearly with its level. For example, a movespeed of 50 with add_speed
        // 2 at level 3 becomes 56.
        movespeed += add_speed * lvl_speed;
        maxspeed += add_speed * lvl_speed;
        breakspeed += add_brake * lvl_brake;
        rotatespeed += add_rot * lvl_rot;

        WheelJoint2D[] joints = this.GetComponents<WheelJoint2D>();

        JointSuspension2D[] suspension_arr = new JointSuspension2D[joints.Length];
        for (int i = 0; i < joints.Length; i++)
        {
            suspension_arr[i] = joints[i].suspension;
            // A lower suspension frequency gives softer springs. JointSuspension2D is a struct, so
            // the copy is changed and then assigned back on the next step, because changing the
            // copy alone would not affect the joint.
            suspension_arr[i].frequency -= (add_stab*lvl_stab);

            joints[i].suspension = suspension_arr[i];
        }
    }
	
	void FixedUpdate () {
        if (!Camera.main.GetComponent<LevelControll>().gameover) {
            // Torque is applied only while both wheels are off the ground, so this steers rotation
            // in the air; on the ground CarWheel drives the wheels instead.
            if (!wheel1.transform.GetComponent<CarWheel>().getIsCollided() && !wheel2.transform.GetComponent<CarWheel>().getIsCollided())
            {
                if (Input.GetKey(KeyCode.A))
                {
                    GetComponent<Rigidbody2D>().AddTorque(-rotatespeed);
                }
                if (Input.GetKey(KeyCode.D))
                {
                    GetComponent<Rigidbody2D>().AddTorque(rotatespeed);
                }

                if (Input.touchCount > 0)
                {
                    Touch touchB = Input.GetTouch(0);

                    // Only the first touch counts. Its position is compared with the integer half
                    // of the screen width, and a touch exactly on that middle column adds no
                    // torque.
                    if (touchB.position.x < Screen.width / 2)
                    {
                        GetComponent<Rigidbody2D>().AddTorque(-rotatespeed);
                    } else if (touchB.position.x > (Screen.width / 2))
                    {
                        GetComponent<Rigidbody2D>().AddTorque(rotatespeed);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!firstcollision)
        {
            // The check stops running after the first frame where either wheel touches Ground, so
            // the bottles are switched to dynamic physics only once.
            if (wheel1.transform.GetComponent<CarWheel>().getIsCollided() || wheel2.transform.GetComponent<CarWheel>().getIsCollided())
            {
                firstcollision = true;
                if (GameControll.startwithbottles)
                {
                    for (int i = 0; i < beerbottles.transform.childCount; i++)
                    {
                        beerbottles.transform.GetChild(i).GetComponent<Rigidbody2D>().isKinematic = false;
                    }
                }
            }
        }
    }

    public int getBottlesNr()
    {
        return bottle_nr;
    }

    public void setBottlesNr(int value)
    {
        bottle_nr = value;
    }

    
    public void setArrowActive(bool value)
    {
        arrow_active = value;
    }

    /// <summary>
    /// Shows up to nr hidden bottles in order. Each bottle that is already active raises nr, which
    /// pushes the search on to the next child. For example, with nr 1 and children 0 and 1 active,
    /// child 2 is the one shown. The bound stops growing once i passes the child count.
    /// </summary>
    public void setActiveBottle(int nr)
    {
        for (int i = 0; i < nr; i++)
        {
            if (i < beerbottles.transform.childCount)
            {
                if (!beerbottles.transform.GetChild(i).gameObject.activeSelf)
                {
                    beerbottles.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    nr++;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the object whose children count as bottles, for use by setActiveBottle, the Update
    /// release and the Bottle trigger.
    /// </summary>
    public void setCrate(GameObject crate)
    {
        beerbottles = crate;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Bottle" && !Camera.main.GetComponent<LevelControll>().gameover)
        {
            // A Bottle that enters the car's trigger is parented under the current crate, so it
            // moves with the car.
            collision.transform.parent = beerbottles.transform;
        }
        if (collision.tag == "GameOver" && !Camera.main.GetComponent<LevelControll>().gameover)
        {
            GameObject.Find("Canvas").GetComponent<CanvasControll>().setGameOverText(Languages.searchElement("game_over"), Languages.searchElement("game_over_btn"));
        }
        if (collision.tag == "Danger" && !Camera.main.GetComponent<LevelControll>().gameover)
        {
            GameObject.Find("Canvas").GetComponent<CanvasControll>().setGameOverText(Languages.searchElement("game_over"), Languages.searchElement("game_over_btn"));
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Bottle")
        {
        }
    }
}
