using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BreakableIce : MonoBehaviour {
	public float time;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	//For the bricks to brokme it waits for the specified time
	IEnumerator waitForBreak(){
		yield return new WaitForSeconds(time);
		GetComponent<SpriteRenderer>().enabled = false;
		// Child 0 must exist; it is switched on in place of the hidden sprite.
		transform.GetChild(0).gameObject.SetActive(true);
		GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(waitForDestroy());
	}
	IEnumerator waitForDestroy(){
		yield return new WaitForSeconds(4);
		Destroy(gameObject);
	}
	private void OnCollisionEnter2D(Collision2D collision){
		// The parent.parent check also catches colliders two levels below the player.
		if(collision.gameObject.transform.tag == "Player" || (collision.transform.parent != null && collision.transform.parent.parent != null && collision.transform.parent.parent.tag == "Player")){
			// Each qualifying contact starts another break timer; after the break the collider is
			// off.
			StartCoroutine(waitForBreak());
		}
	}
}
