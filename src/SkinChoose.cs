/*
 * Builds and drives a skin picker for the car currently chosen in SaveControll. Opening the box
 * hides the upgrade box, loads the car's prefab and fills the skins container with one SkinBox per
 * skin. Each SkinBox holds a scaled-down copy of the car, and the copy is shown only when that
 * skin is unlocked. chooseModell takes whichever box sits horizontally closest to centerpoint. If
 * that skin is unlocked, it becomes the current skin and the selection marker moves onto it.
 * Closing reopens the upgrade box and destroys the generated boxes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinChoose : MonoBehaviour
{
    public GameObject title;
    public GameObject skins;
    public GameObject centerpoint;
    public GameObject selection;
    public GameObject infotext;
    public GameObject backbutton;
    public GameObject choose_btn;

    private GameObject centerskin;
    /// <summary>
    /// Car number, refreshed from SaveControll every time the box opens and used to build the
    /// prefab path "Car" plus the number.
    /// </summary>
    private int currcar;
    private int currskin;

    void Start()
    {
        currcar = 0;
        currskin = 0;
        // Localized labels are set once here; infotext is set again on every open because
        // chooseModell overwrites it.
        choose_btn.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("skin_btn");
        title.transform.GetComponent<Text>().text = Languages.searchElement("skin_title");
        infotext.GetComponent<Text>().text = Languages.searchElement("lvlbox_starstitle");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setActiveBox(bool value)
    {
        // The back button is visible only while this box is closed.
        backbutton.gameObject.SetActive(!value);
        
        currcar = SaveControll.Currcar;
        transform.GetChild(0).gameObject.SetActive(value);

        if(value)
        {
            infotext.GetComponent<Text>().text = Languages.searchElement("lvlbox_starstitle");
            //disable upgrade canvis
            transform.parent.transform.GetComponent<UpgradeBox>().setActiveBox(false);
            GameControll.scrolling = false;

            GameObject obj = (GameObject)Resources.Load("Prefabs/UI/Cars/Car" + currcar, typeof(GameObject));
            // carskinnr on the car prefab decides how many boxes are built; later GetChild calls
            // need the current skin index to be below this count.
            int skinnr = obj.GetComponent<CarSkin>().carskinnr;
            
            GameObject baseobj = (GameObject)Resources.Load("Prefabs/UI/Cars/SkinBox", typeof(GameObject));
            for (int i = 0; i < skinnr; i++)
            {
                GameObject baseitem = Instantiate(baseobj, Vector2.zero, baseobj.transform.rotation);
                baseitem.transform.parent = skins.transform;
                // The position is reset after parenting so each box starts at the origin before
                // the container lays it out.
                baseitem.transform.position = Vector3.zero;
                baseitem.transform.localScale = Vector3.one;
                
                GameObject item = Instantiate(obj, Vector2.zero, obj.transform.rotation);
                // Each copy receives skin index i and the saved crate size, so box i renders skin
                // i.
                item.GetComponent<CarSkin>().setCarNr(currcar, i, SaveControll.Cratesize);
                item.GetComponent<CarSkin>().setCratesActive(false);
                item.transform.SetParent(baseitem.transform);
                item.transform.position = Vector3.zero;
                item.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                // Turning off raycastTarget keeps the car image from catching pointer events meant
                // for the box.
                item.GetComponent<CarSkin>().mainpart.GetComponent<Image>().raycastTarget = false;

                // Skinunlocked acts as the highest unlocked skin index: with Skinunlocked 2, boxes
                // 0 to 2 show the car, and later boxes show their own first child instead.
                if(SaveControll.Skinunlocked >= i)
                {
                    baseitem.transform.GetChild(0).gameObject.SetActive(false);
                    item.gameObject.SetActive(true);
                }
                else{
                    baseitem.transform.GetChild(0).gameObject.SetActive(true);
                    item.gameObject.SetActive(false);
                }
                
            }

            currskin = SaveControll.Currskin;
            // Parenting the marker to the current skin's box makes it move with that box when the
            // container scrolls.
            selection.transform.parent = skins.transform.GetChild(currskin).transform;
            selection.transform.position = skins.transform.GetChild(currskin).transform.position;
        }
        else
        {
            GameControll.scrolling = false;
            transform.parent.transform.GetComponent<UpgradeBox>().setActiveBox(true);
            // The marker is moved back under the panel before the boxes are destroyed, so it is
            // not destroyed along with them.
            selection.transform.SetParent(transform.GetChild(0).transform);
            // Destroy is deferred to the end of the frame, so childCount stays the same during the
            // loop and every box is removed.
            for(int i = 0; i < skins.transform.childCount; i++)
            {
                Destroy(skins.transform.GetChild(i).gameObject);
            }
        }
    }

    public void chooseModell()
    {
        int index = 0;
        // Only boxes within 100 units of centerpoint on x can win; if none does, index stays 0.
        // For example, with boxes at x -40, 10 and 60 and the center at 0, index ends as 1.
        float length = 100f;
        for(int i= 0; i < skins.transform.childCount; i++)
        {
            
            if(Mathf.Abs(skins.transform.GetChild(i).position.x - centerpoint.transform.position.x) < length)
            {
                length = Mathf.Abs(skins.transform.GetChild(i).position.x - centerpoint.transform.position.x);
                index = i;
            }
        }

        // This uses the same unlock rule as the build loop: an index up to Skinunlocked counts as
        // unlocked.
        if(SaveControll.Skinunlocked >= index)
        {
            selection.transform.parent = skins.transform.GetChild(index).transform;
            selection.transform.position = skins.transform.GetChild(index).transform.position;
            SaveControll.Currskin = index;
            if(index == SaveControll.Currskin)
            {
                infotext.GetComponent<Text>().text = Languages.searchElement("skin_slected");
            }
            else
            {
                infotext.GetComponent<Text>().text = Languages.searchElement("skin_slected");
            }

            //play sound
            GameObject obj = (GameObject)Resources.Load("Prefabs/Extras/Sound");
            // The sound object is parented under GameControll, and its SoundClip removes it once
            // playback ends.
            obj = Instantiate(obj, transform.position, obj.transform.rotation, GameObject.Find("GameControll").transform);
            obj.GetComponent<SoundClip>().setAudioClip("Menu_Select");
        }
        else
        {
            infotext.GetComponent<Text>().text = Languages.searchElement("skin_unlocked");

            //play sound
            GameObject obj = (GameObject)Resources.Load("Prefabs/Extras/Sound");
            obj = Instantiate(obj, transform.position, obj.transform.rotation, GameObject.Find("GameControll").transform);
            obj.GetComponent<SoundClip>().setAudioClip("Error");
        }
    }
}
