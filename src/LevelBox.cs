/*
 * Drives the level details panel, which is this object's first child. LevelCrate fills the panel
 * through the set and check methods, using values it has already copied into GameControll and
 * SaveControll, and then activates it; closeBox hides it and restores the other canvas buttons.
 * playLevel and playEndless start play by loading a scene. playEndless first sets the static flags
 * that LevelControll reads on start. Texts come from Languages.searchElement, so the Languages
 * component must have loaded first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelBox : MonoBehaviour
{

    public GameObject btn_play;
    public GameObject leveltitle;
    public GameObject stars;
    public GameObject time;
    public GameObject aim;
    public GameObject playbutton;
    public GameObject btn_back;
    public GameObject btn_carchoose;
    public GameObject btn_reward;
    public GameObject btn_endless;
    public GameObject reward;
    public GameObject yourcar;


    void Start()
    {
        //Endless Distance
        btn_endless.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = SaveControll.InfiniteDist + " m";
        //Language
        stars.transform.parent.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("lvlbox_starstitle");
        btn_play.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("btn_start");
    }

    public void closeBox()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        setOtherCanvasButtonsActive(true);

    }

    /// <summary>
    /// LoadScene finishes loading on the next frame, so the panel is still hidden and the music
    /// still chosen within this call; game mode 3 gets its own track.
    /// </summary>
    public void playLevel()
    {
        SceneManager.LoadScene("PlayRoom");
        transform.GetChild(0).gameObject.SetActive(false);

        if (GameControll.gamemode == 3)
        {
            GameObject.Find("GameControll").GetComponent<GameControll>().setMusic("Generetic_Mini_Boss");
        }
        else
        {
            GameObject.Find("GameControll").GetComponent<GameControll>().setMusic("FunkZilla");
        }
    }

    /// <summary>
    /// Endless mode starts with a full crate and without a level timer.
    /// </summary>
    public void playEndless()
    {
        // With startwithbottles set, LevelControll skips instantiating a level prefab, and a time
        // of 0 keeps its countdown idle because it only counts while time is above zero.
        GameControll.startwithbottles = true;
        GameControll.time = 0;
        SceneManager.LoadScene("Infinitive_World1");
    }

    /// <summary>
    /// Enables the play button only when the saved Maxbottles reaches the level's aim; for example,
    /// an aim of 20 with 18 saved shows child 1 instead of child 0 and disables the Button.
    /// </summary>
    public void checkMaxBottles()
    {
        if (SaveControll.Maxbottles >= GameControll.aimbottles)
        {
            playbutton.transform.GetChild(0).gameObject.SetActive(true);
            playbutton.transform.GetChild(1).gameObject.SetActive(false);
            playbutton.GetComponent<Button>().enabled = true;
        }
        else
        {
            playbutton.GetComponent<Button>().enabled = false;
            playbutton.transform.GetChild(0).gameObject.SetActive(false);
            playbutton.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void setAimText()
    {
        // The game mode is both an index into this folder's sprites and part of the text keys:
        // mode 2 reads sprite 2 and the keys "aim2_title" and "aim2_text".
        Sprite[] gamemodes = Resources.LoadAll<Sprite>("Sprites/GUI/gamemodes");
        leveltitle.transform.GetChild(1).GetComponent<Image>().sprite = gamemodes[GameControll.gamemode];

        aim.transform.GetChild(3).GetComponent<Text>().text = Languages.searchElement("aim" + GameControll.gamemode + "_title");
        aim.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Languages.searchElement("aim" + GameControll.gamemode + "_text");
    }

    public void setAimBottles(int aimbottles)
    {
        aim.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = aimbottles.ToString();
    }

    /// <summary>
    /// closeBox passes true to bring back the back, car choice, reward and endless buttons;
    /// LevelCrate passes false before opening the panel.
    /// </summary>
    public void setOtherCanvasButtonsActive(bool value)
    {
        btn_back.transform.gameObject.SetActive(value);
        btn_carchoose.gameObject.SetActive(value);
        btn_reward.gameObject.SetActive(value);
        btn_endless.gameObject.SetActive(value);
    }

    public void setDistanceText()
    {
        // Loads the level prefab from the World1 folder by GameControll.level and shows its
        // start-to-stop length rounded to whole metres, so 123.6 shows "124 m ".
        GameObject map = (GameObject)Resources.Load("Prefabs/Levels/World1/Level" + GameControll.level, typeof(GameObject));

        int distance = Mathf.RoundToInt(map.GetComponent<LevelInfo>().getDistance());

        aim.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = distance.ToString() + " m ";

    }

    public void setTime(float value)
    {
        // A negative time clears the number and shows the child icon instead, while 0 or more is
        // printed as is.
        if(value >= 0)
        {
            time.transform.GetChild(0).GetComponent<Text>().text = value.ToString();
            time.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            time.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            time.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Each of the three saved star values fills one slot. Zero or less hides that slot's car icon
    /// and tints the slot pale. A positive value n loads the sprite "Car" + n + "_0" into the icon
    /// and tints the slot yellow, so a Star2 of 4 shows Car4_0 in the second slot.
    /// </summary>
    public void setStars()
    {
        int star1 = SaveControll.Star1;
        int star2 = SaveControll.Star2;
        int star3 = SaveControll.Star3;

        int skinstar1 = PlayerPrefs.GetInt("CARS_KIN" + star1);
        int skinstar2 = PlayerPrefs.GetInt("CAR_SKIN" + star2);
        int skinstar3 = PlayerPrefs.GetInt("CAR_SKIN" + star3);
        Sprite sprite;

        if (star1 <= 0)
        {
            stars.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            stars.transform.GetChild(0).GetComponent<Image>().color = new Color32(200,194,146,255);
        }
        else
        {
            stars.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            sprite = (Sprite)Resources.Load("Sprites/GUI/Cars/Car" + star1 + "_" + 0, typeof(Sprite));
            stars.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = sprite;
            stars.transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 229, 0, 255);
        }

        if (star2 <= 0)
        {
            stars.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            stars.transform.GetChild(1).GetComponent<Image>().color = new Color32(200, 194, 146, 255);
        }
        else
        {
            stars.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            sprite = (Sprite)Resources.Load("Sprites/GUI/Cars/Car" + star2 + "_" + 0, typeof(Sprite));
            stars.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = sprite;
            stars.transform.GetChild(1).GetComponent<Image>().color = new Color32(255, 229, 0, 255);
        }

        if (star3 <= 0)
        {
            stars.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
            stars.transform.GetChild(2).GetComponent<Image>().color = new Color32(200, 194, 146, 255);
        }
        else
        {
            stars.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
            sprite = (Sprite)Resources.Load("Sprites/GUI/Cars/Car" + star3 + "_" + 0, typeof(Sprite));
            stars.transform.GetChild(2).GetChild(0).GetComponent<Image>().sprite = sprite;
            stars.transform.GetChild(2).GetComponent<Image>().color = new Color32(255, 229, 0, 255);
        }

    }

    public void setTitleText(int level)
    {
        leveltitle.transform.GetChild(0).GetComponent<Text>().text = "Level " + level;
    }

}//end of class
