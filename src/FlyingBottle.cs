/*
 * Pickup bottle that shows one more bottle in the player's crate when the car or a collider two
 * levels under it enters its trigger. The collected flag blocks a second award within the same
 * frame.
 */
using UnityEngine;

public class FlyingBottle : MonoBehaviour {

    private bool collected;

    // Use this for initialization
    void Start () {
        collected = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player" && !collected)
        {
            // Destroy takes effect only at the end of the frame, so the collected flag is what
            // stops a second trigger in that frame from counting again.
            Destroy(gameObject);
            collision.GetComponent<CarControll>().setActiveBottle(1);
            collected = true;
        } 

        // Also covers colliders whose grandparent is the Player, reaching CarControll on that
        // grandparent.
        if(collision.transform.parent != null) {
            if (collision.transform.parent.parent != null) {
                if (collision.transform.parent.parent.tag == "Player" && !collected) {
                    Destroy(gameObject);
                    collision.transform.parent.parent.GetComponent<CarControll>().setActiveBottle(1);
                    collected = true;
                }
            }
            
        } 
    }
}
