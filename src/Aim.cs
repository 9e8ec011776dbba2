/*
 * Acts as the level's goal trigger. Each frame, Update hides colliderbox once the player's bottle
 * count reaches GameControll.aimbottles, the level is over, or gamemode is 3, and shows it
 * otherwise. When the player enters with enough bottles before game over, it marks the level
 * finished, plays the "aim" sound, shows the win text, adds aimbottles to Caps and records the
 * current car in the first empty star slot.
 */
using UnityEngine;
public class Aim : MonoBehaviour {
	//The object that collides with the trigger
	public GameObject colliderbox;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr() >= GameControll.aimbottles){
			colliderbox.gameObject.SetActive(false);
		}
		else if(Camera.main.GetComponent<LevelControll>().gameover){
			colliderbox.gameObject.SetActive(false);
		}
		else if(GameControll.gamemode != 3){
			colliderbox.gameObject.SetActive(true);
		}
		else{
			colliderbox.gameObject.SetActive(false);
		}
	}

	private void OnTriggerEnter2D(Collider2D collision){
		if(collision.transform.tag == "Player"){
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr() >= GameControll.aimbottles){
				if(!Camera.main.GetComponent<LevelControll>().gameover){
					UnlockedBox.levelfinished = true;
					GameObject sound = (GameObject)Resources.Load("Prefabs/Extras/Sound");
					sound = Instantiate(sound,transform.position,sound.transform.rotation,GameObject.Find("GameControll").transform);
					sound.GetComponent<SoundClip>().setAudioClip("aim");
					GameObject.Find("Canvas").GetComponent<CanvasControll>().setGameOverText(Languages.searchElement("game_win"),Languages.searchElement("game_over_btn"));
					int carnumber = SaveControll.Currcar;
					int caps = SaveControll.Caps;
					int aimbottles = GameControll.aimbottles;
					GameObject.Find("Canvas").GetComponent<CanvasControll>().setCupActive(true,aimbottles);
					SaveControll.Caps = caps+aimbottles;
					// The star stays hidden unless the current car fills a new slot below.
					GameObject.Find("Canvas").GetComponent<CanvasControll>().setStarActive(false);
					int star1 = SaveControll.Star1;
					int star2 = SaveControll.Star2;
					int star3 = SaveControll.Star3;
					int numberstars = SaveControll.Stars;

					// This runs whenever any slot is empty, even if this car already holds a star.
					// For example, with star1=2, star2=0, star3=0 and car 2, Carlevel and
					// Worldstars rise but no star is added.
					if(star1 <= 0 || star2 <= 0 || star3 <= 0){
						SaveControll.Carlevel ++;
						SaveControll.Worldstars++;
					}
					if(star1 != carnumber && star2 != carnumber && star3 != carnumber){
						// Only filling the first slot also raises worldlevels and Lvlunlocked and
						// calls PlayerPrefs.Save.
						if(star1 <= 0){
							SaveControll.worldlevels++;
							SaveControll.Star1 = carnumber;
							GameObject.Find("Canvas").GetComponent<CanvasControll>().setStarActive(true);
							SaveControll.Stars++;
							SaveControll.Lvlunlocked++;
							PlayerPrefs.Save();
						}
						else if(star2 <= 0){
							SaveControll.Star2 = carnumber;
							GameObject.Find("Canvas").GetComponent<CanvasControll>().setStarActive(true);
							SaveControll.Stars++;
						}
						else if(star3 <= 0){
							SaveControll.Star3 = carnumber;
							GameObject.Find("Canvas").GetComponent<CanvasControll>().setStarActive(true);
							SaveControll.Stars++;
						}
					}
				}
			}
		}
	}
}
