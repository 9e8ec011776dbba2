/*
 * Runs the three in-game power-ups: refilling the crate, freezing the bottles and boosting the
 * wheels. They draw on charge counts kept in SaveControll and are shown as three child buttons
 * under this object, in the order fill, freeze, boost. Start caches the player, its crate holder,
 * its wheels and the base wheel speeds, and it hides any button with no charges left.
 * activatePowerup starts one power-up and spends a charge. Each frame, Update passes control to
 * checkCounter while a power-up runs; checkCounter drains the timer, undoes the effect when time
 * runs out, and then frees the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerups : MonoBehaviour {

	#region Declerations

	/// <summary>
	/// Durations in seconds for the timed power-ups; Start sets both to 10.
	/// </summary>
	private float time_freeze;
	private float time_boost;

	/// <summary>
	/// Seconds left on the running power-up's timer. It counts down from starttime, and the ratio
	/// of the two drives the button's fill.
	/// </summary>
	private float counter;
	/// <summary>
	/// Index of the running power-up (0 fill, 1 freeze, 2 boost), or -1 when none runs; the same
	/// index picks the button child and the SaveControll count.
	/// </summary>
	private int activepowerup;
	private float starttime;

	/// <summary>
	/// Wheel speeds captured once at Start; the boost multiplies these stored values and restores
	/// them later, so a boost never compounds on itself.
	/// </summary>
	private float carspeed;
	private float carmaxspeed;

	GameObject player;
	GameObject crates;
	GameObject[] wheels;

	#endregion

	#region Constructor

	// Use this for initialization
	void Start () {

		activepowerup = -1;

		time_freeze = 10;
		time_boost = 10;

		player = GameObject.FindGameObjectWithTag ("Player").gameObject;
		crates = player.GetComponent<CarSkin>().crates.gameObject;
		// The array is sized from the wheel holder's child count, and the loop copies each child
		// into the matching slot.
		wheels = new GameObject[player.GetComponent<CarControll> ().wheels.transform.childCount];
		for (int i = 0; i < player.GetComponent<CarControll> ().wheels.transform.childCount; i++) {
			wheels [i] = player.GetComponent<CarControll> ().wheels.transform.GetChild (i).gameObject;
		}

		// Only the second wheel is read, so at least two wheels must exist, and every wheel is
		// taken to share these values.
		carspeed = wheels [1].GetComponent<CarWheel>().getMoveSpeed();
		carmaxspeed = wheels [1].GetComponent<CarWheel>().getMaxSpeed();

        // A count of zero or less hides that button; otherwise its nested text shows the count.
        if (SaveControll.Powerup_fill <= 0) {
			transform.GetChild(0).gameObject.SetActive(false);
		} else {
            transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.GetComponent<Text>().text = SaveControll.Powerup_fill.ToString();
		}
        if (SaveControll.Powerup_freeze <= 0)
        {
            transform.GetChild(1).gameObject.SetActive(false);
        } else {
            transform.GetChild(1).GetChild(0).GetChild(0).transform.gameObject.GetComponent<Text>().text = SaveControll.Powerup_freeze.ToString();
        }
        if (SaveControll.Powerup_boost <= 0)
        {
            transform.GetChild(2).gameObject.SetActive(false);
        } else {
            transform.GetChild(2).GetChild(0).GetChild(0).transform.gameObject.GetComponent<Text>().text = SaveControll.Powerup_boost.ToString();
		}

	}

	#endregion

	#region Funtionality

	// Update is called once per frame
	void Update () {
	
		// Runs only while a power-up is active; -1 skips the timer entirely.
		if (activepowerup >= 0) {
			checkCounter ();
		}

	}

	public void activatePowerup(int func){
		// Calls made while a power-up is running are ignored, so power-ups never stack.
		if (activepowerup < 0) {
			activepowerup = func;

			switch (func) {
			// Fill sets no timer and leaves counter at zero or below, so the next checkCounter
			// call ends it at once and frees the slot on the following frame.
			case 0:
				int num = player.GetComponent<CarControll> ().getBottlesNr ();

				GameObject crate = (GameObject)Resources.Load ("Prefabs/Game/Cars/Car"+SaveControll.Currcar, typeof(GameObject));
				crate = crate.transform.GetChild (0).GetComponent<CarSkin> ().crates.transform.GetChild (SaveControll.Cratesize).gameObject;
				int index = crates.transform.GetChild (SaveControll.Cratesize).GetSiblingIndex ();
				Vector3 pos = crates.transform.GetChild (SaveControll.Cratesize).transform.position;
				Vector3 scale = crates.transform.GetChild (SaveControll.Cratesize).transform.localScale;
				Quaternion rot = crates.transform.GetChild (SaveControll.Cratesize).transform.rotation;

				// Destroy takes effect only at the end of the frame, and SetSiblingIndex below
				// puts the fresh crate at the old crate's index.
				Destroy(crates.transform.GetChild (SaveControll.Cratesize).gameObject);

				crate = Instantiate (crate, pos, crate.transform.rotation);
				crate.transform.parent = crates.transform;
				crate.transform.SetSiblingIndex (index);
				crate.gameObject.SetActive (true);

				player.GetComponent<CarSkin> ().setBottlesActive (true);
				player.GetComponent<CarControll> ().setCrate (crate);

				int childcount = player.GetComponent<CarControll> ().crates.transform.GetChild (SaveControll.Cratesize).transform.childCount;
				// Keeps the first num+1 children and destroys the rest. For example, with num 3
				// and 10 children, children 4 to 9 go; because destruction is deferred, the
				// indices stay stable while the loop runs.
				for(int i = num+1; i < childcount; i++){
					Destroy(player.GetComponent<CarControll> ().crates.transform.GetChild (SaveControll.Cratesize).GetChild(i).gameObject);
				}

				// The transform is set again after reparenting, so the new crate takes the old
				// one's position, scale and rotation.
				crate.transform.position = pos;
				crate.transform.localScale = scale;
				crate.transform.rotation = rot;

                SaveControll.Powerup_fill--;
                transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.GetComponent<Text>().text = SaveControll.Powerup_fill.ToString();
				break;
			case 1:
				// Setting both values to the same number starts the button fill at 0.
				counter = time_freeze;
				starttime = time_freeze;

				Sprite sprite = (Sprite)Resources.Load ("Sprites/Game/beerbottle_freeze", typeof(Sprite));
				for(int i = 0; i < crates.transform.GetChild(SaveControll.Cratesize).childCount; i++){
					crates.transform.GetChild(SaveControll.Cratesize).transform.GetChild (i).GetComponent<SpriteRenderer> ().sprite = sprite;
					// Making the bottles kinematic and unsimulated takes them out of 2D physics,
					// so they can't move or fall until the timer ends.
					crates.transform.GetChild(SaveControll.Cratesize).transform.GetChild (i).GetComponent<Rigidbody2D> ().isKinematic = true;
					crates.transform.GetChild(SaveControll.Cratesize).transform.GetChild (i).GetComponent<Rigidbody2D> ().simulated = false;
				}

                SaveControll.Powerup_freeze--;
                transform.GetChild(1).GetChild(0).GetChild(0).transform.gameObject.GetComponent<Text>().text = SaveControll.Powerup_freeze.ToString();
				break;
			case 2:
				counter = time_boost;
				starttime = time_boost;

				// Every wheel gets twice the base move speed and ten times the base max speed.
				for (int i = 0; i < wheels.Length; i++) {
					wheels [i].GetComponent<CarWheel> ().setMoveSpeed(carspeed*2);
					wheels [i].GetComponent<CarWheel> ().setMaxSpeed(carmaxspeed*10);
				}

                SaveControll.Powerup_boost--;
                transform.GetChild(2).GetChild(0).GetChild(0).transform.gameObject.GetComponent<Text>().text = SaveControll.Powerup_boost.ToString();
				break;
			}
		}
	}

	private void checkCounter(){
		if (counter > 0) {
			counter -= Time.deltaTime;
			// With starttime 10 and counter 7.5, the fill is 1 - 0.75 = 0.25, so the button fills
			// up as time runs out.
			transform.GetChild (activepowerup).GetComponent<Image> ().fillAmount = 1-(counter / starttime);
		} else {
			// Fill has no case here because it has nothing to undo.
			switch (activepowerup) {
			case 1:
				Sprite sprite = (Sprite)Resources.Load ("Sprites/Game/beerbottle", typeof(Sprite));
				for(int i = 0; i < crates.transform.GetChild(SaveControll.Cratesize).childCount; i++){
					crates.transform.GetChild(SaveControll.Cratesize).transform.GetChild (i).GetComponent<SpriteRenderer> ().sprite = sprite;
					crates.transform.GetChild(SaveControll.Cratesize).transform.GetChild (i).GetComponent<Rigidbody2D> ().isKinematic = false;
					crates.transform.GetChild(SaveControll.Cratesize).transform.GetChild (i).GetComponent<Rigidbody2D> ().simulated = true;
				}
				break;
			case 2:
				for (int i = 0; i < wheels.Length; i++) {
					wheels [i].GetComponent<CarWheel> ().setMoveSpeed(carspeed);
					wheels [i].GetComponent<CarWheel> ().setMaxSpeed(carmaxspeed);
				}
				break;
			}
			// As in Start, a power-up whose last charge is used up loses its button.
			int[] owned = { SaveControll.Powerup_fill, SaveControll.Powerup_freeze, SaveControll.Powerup_boost };
			transform.GetChild (activepowerup).gameObject.SetActive (owned [activepowerup] > 0);
			// Resetting to -1 lets activatePowerup accept a new power-up, and setting starttime to
			// 0 clears the finished timer.
			activepowerup = -1;
			starttime = 0;
		}
	}

	#endregion

}
