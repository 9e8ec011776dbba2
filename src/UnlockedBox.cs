/*
 * Announces unlocks on this screen. checkUnlocked checks, in order: the next car once enough stars
 * are saved, a new skin for the current car after a finished level, then the first and second
 * worlds at 50 and 100 stars. The car and skin checks return after showing their announcement.
 * Each announcement opens the box, shows a car copy or world image, sets the localized title,
 * hides the other menu buttons and advances the matching SaveControll counter. closeBox clears the
 * box and calls checkUnlocked again, so pending unlocks appear one after another.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedBox : MonoBehaviour {

    private GameObject unlockedbox;
    public GameObject carimage;
    public GameObject txt_title;
    public GameObject backbutton;
    public GameObject carchoosebutton;
    public GameObject btn_reward;
    public GameObject btn_endless;

    /// <summary>
    /// This static flag is set elsewhere and cleared the first time it is checked, so one finished
    /// level gives only one skin roll.
    /// </summary>
    public static bool levelfinished;

    // Use this for initialization
    void Start ()
    {
        unlockedbox = transform.GetChild(0).gameObject;
        checkUnlocked();
    }

    void checkUnlocked()
    {
        //check next Car
        Debug.Log(levelfinished);
        int carnr = SaveControll.Carunlocked;
        // Resources.Load returns null when no prefab exists for the next number, so the car check
        // is skipped once every car is unlocked.
        GameObject car = (GameObject)Resources.Load("Prefabs/UI/Cars/Car" + (carnr + 1), typeof(GameObject));
        if (car != null)
        {
            if (car.GetComponent<CarSkin>() != null)
            {
                // The car check reads the STARS preference directly, while the world checks use
                // SaveControll.Stars.
                if (PlayerPrefs.GetInt("STARS") >= car.GetComponent<CarSkin>().starstounlock)
                {
                    unlockedbox.gameObject.SetActive(true);
                    car = Instantiate(car, carimage.transform.position, car.transform.rotation, carimage.transform);
                    car.GetComponent<CarSkin>().setCarNr(carnr + 1, 0, 0);
                    car.transform.localScale = Vector3.one;
                    car.transform.GetComponent<CarSkin>().setCratesActive(false);

                    txt_title.GetComponent<Text>().text = Languages.searchElement("unl_car");
                    deactivateOtherGUI();

                    // The counter is advanced after the announcement is built, and the early
                    // return holds back later checks until the box is closed.
                    SaveControll.Carunlocked++;
                    return;
                }
            }
        }
        
        //check finished levels
        if(levelfinished)
        {
            levelfinished = false;
            int mycarnr = SaveControll.Currcar;
            // The integer Random.Range gives 4 to 7. For example, Carlevel 5 unlocks only on a
            // draw of 4 or 5, so half the time.
            int chance = Random.Range(4, 8);
            if (SaveControll.Carlevel >= chance)
            { 
                // Carlevel is reset as soon as the draw passes, even when every skin is already
                // unlocked.
                SaveControll.Carlevel = 0;
                GameObject mycar = (GameObject)Resources.Load("Prefabs/UI/Cars/Car" + mycarnr, typeof(GameObject));
                int skinnr = mycar.GetComponent<CarSkin>().carskinnr;
                // With carskinnr 4, the highest index is 3, so only Skinunlocked values up to 2
                // pass and the new skin becomes 3.
                if (SaveControll.Skinunlocked < skinnr - 1)
                {
                    unlockedbox.gameObject.SetActive(true);
                    mycar = Instantiate(mycar, carimage.transform.position, mycar.transform.rotation, carimage.transform);
                    mycar.transform.localScale = Vector3.one;
                    // The preview shows the skin about to be unlocked, one past the current
                    // highest.
                    mycar.GetComponent<CarSkin>().setCarNr(SaveControll.Currcar, SaveControll.Skinunlocked +1, 0);

                    txt_title.GetComponent<Text>().text = Languages.searchElement("unl_skin");
                    deactivateOtherGUI();
                    SaveControll.Skinunlocked++;
                    return;
                }
            }
        }

        //check new Worlds
        if(SaveControll.Stars >= 50 && SaveControll.Worldunlocked == 0)
        {
            SaveControll.Worldunlocked++;
            unlockedbox.gameObject.SetActive(true);
            txt_title.GetComponent<Text>().text = Languages.searchElement("unl_world");
            Sprite sprite = (Sprite)Resources.Load("Sprites/Worlds/world" + SaveControll.Worldunlocked, typeof(Sprite));
            carimage.GetComponent<Image>().enabled = true;
            carimage.GetComponent<Image>().sprite = sprite;
            deactivateOtherGUI();
        }

        if (SaveControll.Stars >= 100 && SaveControll.Worldunlocked == 1)
        {
            SaveControll.Worldunlocked++;
            unlockedbox.gameObject.SetActive(true);
            txt_title.GetComponent<Text>().text = Languages.searchElement("unl_world");
            Sprite sprite = (Sprite)Resources.Load("Sprites/Worlds/world" + SaveControll.Worldunlocked, typeof(Sprite));
            carimage.GetComponent<Image>().enabled = true;
            carimage.GetComponent<Image>().sprite = sprite;
            deactivateOtherGUI();
        }

    }

    void deactivateOtherGUI()
    {
        // Hiding these buttons forces the player to close the box before leaving or moving on.
        backbutton.gameObject.SetActive(false);
        carchoosebutton.gameObject.SetActive(false);
        btn_reward.gameObject.SetActive(false);
        btn_endless.gameObject.SetActive(false);
    }

    public void closeBox()
    {
        unlockedbox.gameObject.SetActive(false);
        carimage.GetComponent<Image>().enabled = false;
        // Destroy is deferred, so childCount stays fixed during the loop and every car copy is
        // removed.
        for (int i = 0; i < carimage.transform.childCount; i++)
        {
            Destroy(carimage.transform.GetChild(i).gameObject);
        }

        backbutton.gameObject.SetActive(true);
        carchoosebutton.gameObject.SetActive(true);
        btn_reward.gameObject.SetActive(true);
        btn_endless.gameObject.SetActive(true);

        // Checking again right away shows the next pending unlock, if there is one.
        checkUnlocked();
    }
}
