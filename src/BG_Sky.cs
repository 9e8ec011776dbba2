using UnityEngine;
public class BG_Sky : MonoBehaviour {
	private GameObject cam;
	// Use this for initialization
	void Start () {
		//This is made so the background can move fine
		//The background is fitted to be in front of the camera depending on the screen sizes
		cam = Camera.main.gameObject;
		if(cam != null){
			transform.parent = cam.transform;
			// Drops 4 units once when attached. Afterwards Update only copies the camera x.
			transform.position = new Vector3(cam.transform.position.x,transform.position.y-4,transform.position.z);
		}
	}
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(cam.transform.position.x,transform.position.y,transform.position.z);
	}
}
