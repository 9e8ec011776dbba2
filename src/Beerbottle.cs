using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Beerbottle : MonoBehaviour {
	//Saves if the collider entering is a child of the car
	public bool bottlechild;
	private bool insidecar;
	// Use this for initialization
	void Start () {
		//After passing 3 seconds, the parent object is destroyed
		if(bottlechild){
			StartCoroutine(waitForDestroy());
		}
	}
	// Update is called once per frame
	void Update () {
		//Eraes the bottle because it's outside the world at the bottom
		if(transform.position.y < -100){
			Destroy(gameObject);
		}
		//Keeps the child at the top of the screen and removes it once it is above the bottle
		if(!bottlechild){
			if(transform.childCount > 0){
				GameObject child = transform.GetChild(0).gameObject;
				// Top screen edge in world units. The negated camera z is the distance to the z =
				// 0 plane.
				Vector3 screen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,-Camera.main.transform.position.z));
				child.transform.position = new Vector3(child.transform.position.x,screen.y,child.transform.position.z);
				// The marker shows while the bottle is above the view and is removed once the
				// bottle drops into view.
				if(child.transform.position.y > transform.position.y){
					Destroy(child.gameObject);
				}
			}
		}
	}
	IEnumerator waitForDestroy(){
		yield return new WaitForSeconds(3.0f);
		//Destroying the trigger
		Destroy(transform.parent.gameObject);
	}
	//Counts with two collisions: one below the crate, and another one between the edges
	private void OnCollisionEnter2D(Collision2D collision){
		if(!bottlechild){
			//If entering collision enters, the score and particles are added
			if(collision.transform.tag == "Ground"){
				// Only a bottle counted in the crate lowers the count and plays the break sound.
				// Every grounded bottle is destroyed and spawns the effect.
				if(insidecar){
					GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().setBottlesNr(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr()-1);
					GameObject sound = (GameObject)Resources.Load("Prefabs/Extras/Sound");
					sound = Instantiate(sound,transform.position,sound.transform.rotation,GameObject.Find("GameControll").transform);
					sound.GetComponent<SoundClip>().setAudioClip("bottle_break");

				}
				Destroy(gameObject);
				// transform is still readable here because Destroy takes effect at the end of the
				// frame.
				GameObject effect = (GameObject)Resources.Load("Prefabs/Spawning/BreakBottle",typeof(GameObject));
				Instantiate(effect,new Vector3(transform.position.x,transform.position.y,0),transform.rotation);
			}
		}
		if(bottlechild){
			if(collision.transform.parent != null){
				//If the car is detected and is in the right layer, then the collision is ignored
				if(collision.transform.parent.tag == "Player"){
					// Both colliders must be CircleCollider2D, so child bottles pass through those
					// car parts.
					Physics2D.IgnoreCollision(gameObject.GetComponent<CircleCollider2D>(),collision.transform.GetComponent<CircleCollider2D>(),true);
				}
			}
		}
	}
	//For counting bottles
	private void OnTriggerEnter2D(Collider2D collision){
		if(!bottlechild){
			//It's set as a child of the crate for an easier algorithm
			if(collision.transform.tag == "Crate"){
				GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().setBottlesNr(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr()+1);
				// Reparenting under the crate makes the bottle move with it.
				transform.parent = collision.transform;
				insidecar = true;
			}
		}
	}
	//For counting bottles
	private void OnTriggerExit2D(Collider2D collision){
		if(!bottlechild){
			if(collision.transform.tag == "Crate"){
				// The parent is kept, but insidecar is cleared, so a bottle that later hits the
				// ground is not subtracted twice.
				GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().setBottlesNr(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr()-1);
				insidecar = false;
			}
		}
	}
}
