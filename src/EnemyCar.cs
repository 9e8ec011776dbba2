/*
 * Drives a computer-controlled rival car toward positive x while the game is not paused. It pushes
 * each wheel that reports ground contact, lowers its push while tilted past a threshold, and
 * rights itself when it is strongly tilted in the air. Each frame it also updates the Canvas
 * indicator that shows how far ahead or behind the player it is whenever its sprite is off-screen.
 * Touching an Aim-tagged trigger ends the game with the enemy message.
 */
using UnityEngine;

public class EnemyCar : MonoBehaviour {
    
    public float movespeed;
    public float rotatespeed;
    public float maxspeed;
    public float addspeed;
    public float breakspeed;

    private float distance_player;

    public GameObject wheel1;
    public GameObject wheel2;

    private Rigidbody2D rigid;

    private bool rotating;
    /// <summary>
    /// The inspector value of movespeed, kept so the push can be restored after braking on a tilt.
    /// </summary>
    private float startmovespeed;

    /// <summary>
    /// The starting rotation, which the righting lerp returns the car to.
    /// </summary>
    private Quaternion originalrot;

    public GameObject screenimage;
    // Use this for initialization
    void Start () {
        rigid = GetComponent<Rigidbody2D>();
        originalrot = transform.rotation;
        startmovespeed = movespeed;
	}
	
	// Update is called once per frame
	void Update () {
        // A zero time scale pauses every part of this update, including the distance indicator.
        if (Time.timeScale > 0)
        {
            
            // rotation.z is the quaternion component, the sine of half the angle, so ±0.26 is a tilt
            // of about 30 degrees. movespeed is reset to startmovespeed only once the car is level.
            if (this.transform.rotation.z > 0.26f)
            {
                // Past the tilt limit and faster than startmovespeed, movespeed is lowered by
                // breakspeed every frame while both conditions hold.
                if (rigid.velocity.magnitude > startmovespeed)
                {
                    movespeed -= breakspeed;
                }
            }

            if (this.transform.rotation.z <= 0.26f && this.transform.rotation.z >= -0.26f && movespeed < startmovespeed)
            {
                movespeed = startmovespeed;
            }

            if (this.transform.rotation.z < -0.26f)
            {
                if (rigid.velocity.magnitude > startmovespeed)
                {
                    movespeed -= breakspeed;
                }
            }

            if (this.transform.rotation.z >= -0.26f && this.transform.rotation.z <= 0.26f && movespeed < startmovespeed)
            {
                movespeed = startmovespeed;
            }


            // A positive distance means the enemy is to the right of the player. Indicator slot 1
            // is used for ahead and slot 0 for behind.
            distance_player = transform.position.x - GameObject.FindGameObjectWithTag("Player").transform.position.x;

            {
                CanvasControll cc = GameObject.Find("Canvas").GetComponent<CanvasControll>();
                // isVisible is true when any camera renders the sprite, so the indicator appears
                // only while the car is off every camera.
                if (!GetComponent<SpriteRenderer>().isVisible)
                {
                    if (distance_player > 0)
                    {
                        cc.setEnemyInfoActive(true, 1);
                        cc.setEnemyInfoText(1, distance_player);
                    }
                    else
                    {
                        cc.setEnemyInfoActive(true, 0);
                        cc.setEnemyInfoText(0, distance_player);
                    }

                }
                else
                {
                    if (distance_player > 0)
                    {
                        cc.setEnemyInfoActive(false, 1);
                    }
                    else
                    {
                        cc.setEnemyInfoActive(false, 0);
                    }
                }
            }

            // Force is added only below maxspeed and only to wheels touching Ground.
            if (rigid.velocity.magnitude < maxspeed)
            {
                if (wheel1.GetComponent<EnemyWheel>().collided)
                {
                    wheel1.transform.GetComponent<Rigidbody2D>().AddForce(Vector2.right * movespeed);
                }
                if (wheel2.transform.GetComponent<EnemyWheel>().collided)
                {
                    wheel2.GetComponent<Rigidbody2D>().AddForce(Vector2.right * movespeed);
                }
            }

            // A tilt value beyond 0.4, about 47 degrees, with both wheels in the air starts the
            // righting lerp.
            if (this.transform.rotation.z < -0.4f || this.transform.rotation.z > 0.4f)
            {
                if (!wheel1.transform.GetComponent<EnemyWheel>().collided && !wheel2.transform.GetComponent<EnemyWheel>().collided)
                {
                    rotating = true;
                }
            }

            if (rotating)
            {
                // Each frame moves a fraction, Time.deltaTime times rotatespeed, of the way back
                // to the start rotation. It stops when the rotation matches or either wheel lands.
                transform.rotation = Quaternion.Lerp(transform.rotation, originalrot, Time.deltaTime * rotatespeed);
                if (transform.rotation == originalrot || wheel1.transform.GetComponent<EnemyWheel>().collided || wheel2.transform.GetComponent<EnemyWheel>().collided)
                {
                    rotating = false;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Aim" && !Camera.main.GetComponent<LevelControll>().gameover)
        {
            GameObject.Find("Canvas").GetComponent<CanvasControll>().setGameOverText(
            Languages.searchElement("game_over_enemy"),
            Languages.searchElement("game_over_btn"));
        }
    }
    
}
