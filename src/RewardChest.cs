/*
 * Animates a reward chest opening and grants one random reward. Setting open starts the animation;
 * each frame the lid rises and the base drops until both pass their limits. The first frame finds
 * the effect inactive, turns it on and calls giveReward, which grants either caps or a new car
 * skin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;
using System;

public class RewardChest : MonoBehaviour {

	public bool open;
	public GameObject reward;

	public GameObject toppart;
	public GameObject bottompart;

	public GameObject effect;

	public GameObject rewardtext;

	private bool instantiated;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!instantiated && open) {
		}

		if (open) {
			instantiated = true;
			// The parts move 3 units per frame, not scaled by deltaTime. Only the bottom part's
			// limit clears open, which stops the animation.
			if (toppart.transform.position.y < 500) {
				toppart.transform.position += new Vector3 (0, 3, 0);
			}
			if (bottompart.transform.position.y > -500) {
				bottompart.transform.position += new Vector3 (0, -3, 0);
			} else {
				open = false;
			}

			// The effect stays active once it is turned on, so giveReward runs once per chest
			// while the effect remains active.
			if (!effect.transform.gameObject.activeSelf) {
				effect.transform.gameObject.SetActive (true);
				effect.transform.position = reward.transform.position;

				giveReward ();
				instantiated = false;
			}
				
		}
	}

	private void giveReward(){
        // The integer Range excludes its upper bound, so it gives 0 to 59: 46 of the 60 values
        // give caps and 14 give a skin.
        int rand = UnityEngine.Random.Range(0, 60);

        if (rand <= 45)
        {
            GameObject r = (GameObject)Resources.Load("Prefabs/UI/Rewards/Reward0", typeof(GameObject));
            r = Instantiate(r, reward.transform.position, r.transform.rotation, reward.transform);
            int randbottles = SaveControll.Maxmaxbottles;
            Debug.Log(randbottles);
            // Range excludes its upper bound here too: with Maxmaxbottles 4 the reward is 4 to 7
            // caps.
            randbottles = UnityEngine.Random.Range(randbottles, randbottles * 2);
            r.transform.GetChild(0).GetComponent<Text>().text = randbottles.ToString();

            rewardtext.GetComponent<Text>().text = "Bierdeckel";

            SaveControll.Caps += randbottles;

        }
        if (rand > 45)
        {
            // The upper bound is exclusive, so Carunlocked + 1 lets every unlocked car, the newest
            // included, get the skin.
            int rand1 = UnityEngine.Random.Range(1, SaveControll.Carunlocked + 1);
            // The unlocked skin count for that car; PlayerPrefs returns 0 when the key is missing,
            // so the first reward unlocks skin 1.
            int skinunl = PlayerPrefs.GetInt("CAR_SKINUNLOCKED" + rand1) ;

            GameObject r = (GameObject)Resources.Load("Prefabs/UI/Cars/Car"+rand1, typeof(GameObject));
            r = Instantiate(r, reward.transform.position, r.transform.rotation);
            r.transform.SetParent(reward.transform);
            r.GetComponent<CarSkin>().setCarNr(rand1, skinunl + 1, 0);
            r.GetComponent<CarSkin>().setCratesActive(false);

            r.transform.localScale = new Vector3(2, 2, 2);

            rewardtext.GetComponent<Text>().text = "Neuen Skin freigeschaltet!";
            PlayerPrefs.SetInt("CAR_SKINUNLOCKED" + rand1, skinunl + 1);
        }
	}
}
