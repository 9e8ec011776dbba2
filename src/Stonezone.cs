/*
 * Runs a stone-hazard zone together with a Spawning component on the same object. Spawning starts
 * switched off. When the Player enters the trigger, the zone hides both shields and its two child
 * sprites, shows their first children, turns spawning on, disables its trigger and starts a
 * countdown of time seconds. During the countdown the remaining time goes to CanvasControll each
 * frame; at zero the visuals are restored and spawning stops.
 */
using UnityEngine;

public class Stonezone : MonoBehaviour {

    private float counter;
    public float time;

    public GameObject shield1;
    public GameObject shield2;

	void Start ()
    {
        // Starting at -1 sends the first Update into the reset branch, so the zone begins in its
        // idle look.
        counter = -1;
        GetComponent<Spawning>().spawning = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(counter > 0)
        {
            counter -= Time.deltaTime;
            // Canvas is found by name on every frame of the countdown.
            GameObject.Find("Canvas").GetComponent<CanvasControll>().setStonezoneTime(counter);
        }
        else
        {
            // Clamping to 0 keeps the zone idle, and the reset steps run again on every idle
            // frame.
            counter = 0;
            shield1.transform.GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(0).GetChild(0).gameObject.SetActive(false);

            shield2.transform.GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(1).GetChild(0).gameObject.SetActive(false);

            GetComponent<Spawning>().spawning = false;
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.transform.tag == "Player")
        {

            shield1.transform.GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            shield2.transform.GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(1).GetChild(0).gameObject.SetActive(true);

            GetComponent<Spawning>().spawning = true;

            // With the collider disabled the trigger cannot fire again, so each zone runs its
            // countdown only once.
            transform.GetComponent<BoxCollider2D>().enabled = false;

            // The countdown starts only after everything above is set up, so the next Update
            // begins counting down from time.
            counter = time;
        }
    }
}
