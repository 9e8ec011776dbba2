using UnityEngine;
public class CamControll : MonoBehaviour {
	//Saving player and camera stop colliders
	private GameObject player;
	private GameObject stop1;
	private GameObject stop2;

	//Size variables for calculating camera stop
	private float screenwidth;
	private float screenheight;
	//The camera moves 3 units up in the player axis
	private float camheight;

	// Use this for initialization
	void Start () {
		//Searching for objects
		player = GameObject.FindGameObjectWithTag("Player");
		stop1 = GameObject.Find("CamStop1").gameObject;
		stop2 = GameObject.Find("CamStop2").gameObject;
		camheight = 3;

		//Calculating screens sizes
		screenheight = Camera.main.orthographicSize*2.2f;
		// The 2.2 factor instead of 2 gives a 10% margin: size 5 on 16:9 gives height 11 and width
		// about 19.6.
		screenwidth = screenheight*Screen.width/Screen.height;
		//Calculating and placing in the center
		if(player.transform.position.x > stop1.transform.position.x+(screenwidth/2)){
			if(player.transform.position.x < stop2.transform.position.x-(screenwidth/2)){
				transform.position = new Vector3(player.transform.position.x,player.transform.position.y+camheight,transform.position.z);
			}
		}
		//First stop
		if(player.transform.position.x <= stop1.transform.position.x+(screenwidth/2)){
			transform.position = new Vector3(stop1.transform.position.x+(screenwidth/2),player.transform.position.y+camheight,transform.position.z);
		}
		//Second stop
		if(player.transform.position.x >= stop2.transform.position.x-(screenwidth/2)){
			transform.position = new Vector3(stop2.transform.position.x-(screenwidth/2),player.transform.position.y+camheight,transform.position.z);
		}
	}
	// Update is called once per frame
	void Update () {
		//Fixing horizontal position
		if(player.transform.position.x > stop1.transform.position.x+(screenwidth/2) && player.transform.position.x < stop2.transform.position.x-(screenwidth/2)){
			// Between the stops the camera tracks the player in both axes.
			transform.position = new Vector3(player.transform.position.x,player.transform.position.y+camheight,transform.position.z);
		}
		//Moving vertically if the car crashes
		else if(transform.position.y > -4){
			transform.position = new Vector3(transform.position.x,player.transform.position.y+camheight,transform.position.z);
		}
	}
}
