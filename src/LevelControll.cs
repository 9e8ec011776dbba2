/*
 * Sets up a play scene and runs its level timer. Start colours the camera background by world,
 * instantiates the level prefab unless startwithbottles is set, copies GameControll.time into
 * counter and spawns the current car at the StartPos object. Update then counts down and reports
 * the counter to CanvasControll each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelControll : MonoBehaviour {

    public float counter, time;
    private GameObject map;
    public bool gameover;
    public GameObject snow;

	// Use this for initialization
	void Start () {
        switch(GameControll.world)
        {
            case 1:
                Camera.main.backgroundColor = new Color32(73, 159, 255, 255);
                break;
            case 2:
                Camera.main.backgroundColor = new Color32(132, 145, 173, 255);
                break;
            case 3:
                Camera.main.backgroundColor = new Color32(255, 98, 0, 255);
                break;
        }

        if (!GameControll.startwithbottles)
        {
            map = (GameObject)Resources.Load("Prefabs/Levels/World" + GameControll.world + "/Level" + GameControll.level, typeof(GameObject));

            // Resources.Load gives null when no prefab exists at the path, so a missing level
            // leaves map null and spawns nothing.
            if (map != null)
            {
                map = Instantiate(map, Vector3.zero, map.transform.rotation);
            }
                

        }

        counter = GameControll.time;
        gameover = false;
        int currcar = SaveControll.Currcar;
        GameObject car = (GameObject)Resources.Load("Prefabs/Game/Cars/Car" + currcar, typeof(GameObject));

        Instantiate(car, new Vector3(GameObject.Find("StartPos").transform.position.x, GameObject.Find("StartPos").transform.position.y, 0), car.transform.rotation);


    }


	// Update is called once per frame
	void Update () {
        // Counting runs only while time is above zero, so a time of 0 or -1 leaves the timer idle.
        if(!gameover && GameControll.time > 0)
        {
            if (counter > 0)
            {
                counter -= Time.deltaTime;
                GameObject.Find("Canvas").GetComponent<CanvasControll>().setTime(counter);

                // Below ten seconds a single timer sound is spawned under GameControll; naming it
                // Countdown10Sec lets the Find check skip spawning another on later frames.
                if(counter < 10 && GameObject.Find("Countdown10Sec") == null)
                {
                    GameObject mprefab = (GameObject)Resources.Load("Prefabs/Extras/Sound");
                    mprefab = Instantiate(mprefab, transform.position, mprefab.transform.rotation, GameObject.Find("GameControll").transform);
                    mprefab.GetComponent<SoundClip>().setAudioClip("timer");
                    mprefab.name = "Countdown10Sec";

                }
                    

            }
            else
            {
                // If waitfortimeover is set when time runs out, the aim's collider box is turned
                // off and time becomes -1, which stops this branch without a game over text.
                // Otherwise the game over text is set again on every frame.
                if (GameControll.waitfortimeover)
                {
                    GameObject.FindGameObjectWithTag("Aim").transform.GetChild(0).GetComponent<Aim>().colliderbox.gameObject.SetActive(false);
                    GameControll.waitfortimeover = false;
                    GameControll.time = -1;
                }
                else
                {
                    
                    GameObject.Find("Canvas").GetComponent<CanvasControll>().setGameOverText(Languages.searchElement("game_over_time"), Languages.searchElement("game_over_btn"));
                }
                
            }

        }
	}

    public float getCounterTime()
    {
        return counter;
    }

}
