/*
 * Makes a level crate on a level select screen. On start it works out its level number, then shows
 * its game mode, unlock state and earned stars. A click opens the LevelBox panel after copying the
 * crate's settings into GameControll's static fields, which LevelBox and the play scene then read.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCrate : MonoBehaviour {

    private int level;
    public int aimbottles;
    public int gamemode;
    public float time;
    public bool startwithbottles;
    public GameObject aimshields, startshields, stars, leveltext;
    private GameObject levelbox;

    private Vector3 hit_position;
    private Vector3 up_position;


    // Use this for initialization
    void Start () {
        // The first sibling is level 1, so reordering crates renumbers them.
        level = transform.GetSiblingIndex() + 1;

        levelbox = GameObject.Find("Canvas").transform.GetChild(0).gameObject;

        Sprite[] gamemodes = Resources.LoadAll<Sprite>("Sprites/GUI/gamemodes");

        aimshields.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sprite = gamemodes[gamemode];

        leveltext.transform.GetChild(0).GetComponent<Text>().text = "Level "+ level;

        // Levels below Lvlunlocked show their stars, the level equal to it is open without stars,
        // and higher levels are locked; with Lvlunlocked 3, crate 2 shows stars and crate 4 is
        // locked.
        if (SaveControll.Lvlunlocked > level)
        {
            stars.gameObject.SetActive(true);

            startshields.transform.GetChild(0).gameObject.SetActive(true);
            startshields.transform.GetChild(1).gameObject.SetActive(false);

            // Keys join the star slot, world and level, so world 1 level 5 reads "STAR11_5"; a
            // missing key reads 0 and leaves the star off.
            if (PlayerPrefs.GetInt("STAR1" + SaveControll.Currworld + "_" + level) > 0 )
            {
                stars.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetInt("STAR2" + SaveControll.Currworld + "_" + level) > 0)
            {
                stars.transform.GetChild(1).gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetInt("STAR3" + SaveControll.Currworld + "_" + level) > 0)
            {
                stars.transform.GetChild(2).gameObject.SetActive(true);
            }

            
        }
        else if(SaveControll.Lvlunlocked == level)
        {
            stars.gameObject.SetActive(false);
            startshields.transform.GetChild(0).gameObject.SetActive(true);
            startshields.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if(SaveControll.Lvlunlocked < level)
        {
            stars.gameObject.SetActive(false);
            startshields.transform.GetChild(0).gameObject.SetActive(false);
            startshields.transform.GetChild(1).gameObject.SetActive(true);
        }

    }
	
	// Update is called once per frame
	void Update () {

        // Records where the press began so the release can tell a click from a drag.
        if (Input.GetMouseButtonDown(0))
            {
                hit_position = Input.mousePosition;
            }
        }


    void OnMouseUpAsButton()
        {
        // Lvllast is written before the checks, so it changes even when the click is rejected.
        SaveControll.Lvllast = level;

        up_position = Input.mousePosition;


            // The panel opens only when no UI is over the pointer, the pointer moved less than 5
            // pixels sideways between press and release, and the level is unlocked.
            if(!GameObject.Find("GameControll").GetComponent<UIHoverListener>().isUIOverride && Mathf.Abs(up_position.x - hit_position.x)<5 && (SaveControll.Lvlunlocked >= level))
            {
                
                //Game control
                GameControll.level = level;
                GameControll.aimbottles = aimbottles;
                GameControll.gamemode = gamemode;
                GameControll.time = time;
                GameControll.startwithbottles = startwithbottles;
                SaveControll.Currlvl = level;
                //UI

                LevelBox levelbox_script = levelbox.GetComponent<LevelBox>();

            levelbox_script.setTitleText(level);
            levelbox_script.setOtherCanvasButtonsActive(false);
            levelbox_script.setAimBottles(aimbottles);
            levelbox_script.setTime(time);
            levelbox_script.setStars();
            levelbox_script.checkMaxBottles();
            levelbox_script.setAimText();
            levelbox_script.setDistanceText();

            levelbox.transform.GetChild(0).gameObject.SetActive(true);
            }
            

        }

}
