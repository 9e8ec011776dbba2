/*
 * Shows the tutorial panel (child 0) at start only while the FIRSTTIME preference is 0 or missing.
 * closeBox hides the panel and stores 1, which keeps it hidden on later launches; openBox shows it
 * again on demand.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour {

    private GameObject box;

    // Use this for initialization
    void Start ()
    {
        box = transform.GetChild(0).gameObject;

        // PlayerPrefs.GetInt returns 0 for a key that has never been saved.
        if (PlayerPrefs.GetInt("FIRSTTIME") <= 0)
        {
            box.gameObject.SetActive(true);

        }
        else
        {
            box.gameObject.SetActive(false);
        }
    }

    public void closeBox()
    {
        box.gameObject.SetActive(false);
        PlayerPrefs.SetInt("FIRSTTIME", 1);
    }

    public void openBox()
    {
        box.gameObject.SetActive(true);
    }
}
