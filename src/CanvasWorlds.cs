/*
 * Shows the saved CAPS count from PlayerPrefs when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasWorlds : MonoBehaviour {

    public GameObject txt_caps; 

    void Start () {
        txt_caps.GetComponent<Text>().text = PlayerPrefs.GetInt("CAPS").ToString();
    }
	
	void Update () {

	}
}
