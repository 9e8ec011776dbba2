using UnityEngine;
public class AudioCar : MonoBehaviour {
	public GameObject wheel1;
	public GameObject wheel2;
	public GameObject car;
	public bool hasmotor;
	AudioSource audio;
	//Only after landing first sound is enabled
	bool landed;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		landed = false;
	}
	// Update is called once per frame
	void Update () {
		if(!landed){
			// The motor stays silent until a wheel has first touched the ground.
			audio.volume = 0;
		}
		//Check if the wheel collider is touching the ground
		if((wheel1.transform.GetComponent<CarWheel>().getIsCollided() || wheel2.transform.GetComponent<CarWheel>().getIsCollided()) && Time.timeScale > 0){
			if(!landed){
				landed = true;
			}
			//Modify the volume of motor depending on the speed
			float currspeed = car.GetComponent<Rigidbody2D>().velocity.magnitude;
			float maxspeed = car.GetComponent<CarControll>().maxspeed;
			// Volume is soundvol scaled by speed over maxspeed: 1 × 5/10 gives 0.5. While paused
			// (timeScale 0) the volume is left unchanged.
			audio.volume = SaveControll.soundvol*(currspeed/maxspeed);
		}
		else if(!hasmotor){
			audio.volume = 0;
		}
	}
}
