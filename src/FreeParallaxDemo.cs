using UnityEngine;
public class FreeParallaxDemo : MonoBehaviour {
	public FreeParallax parallax;
	public GameObject cloud;

	void Start()
	{
		//Just to show how you can tweak rigidbody forces or any of the common modified properties on the fly
		if(cloud!=null){
			cloud.GetComponent<Rigidbody2D>().velocity = new Vector2(0.1f,0);
		}
	}

	void Update () {
		//Camera movement
		if(parallax!=null){
			if(Input.GetKey(KeyCode.LeftArrow)){
				// Left arrow gives positive speed and right arrow negative; with no arrow held the
				// layers stop.
				parallax.Speed = 15;
			}
			else if(Input.GetKey(KeyCode.RightArrow)){
				parallax.Speed = -15;
			}
			else{
				parallax.Speed = 0;
			}
		}
	}
}
