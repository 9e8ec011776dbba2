using UnityEngine;

/// <summary>
/// Upgrade panel of the garage; child 0 is the panel.
/// </summary>
public class UpgradeBox : MonoBehaviour {

    //Scrolling is disabled while the box is open and enabled again when it closes
    public void setActiveBox(bool val) {
        transform.GetChild(0).gameObject.SetActive(val);
        GameControll.scrolling = !val;
    }
}
