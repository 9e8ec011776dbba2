/*
 * Shop panel for buying power-up charges with caps. setActiveBox shows or hides the panel and
 * swaps it with the menu buttons. refresh writes the caps total, the three names, the owned counts
 * and the prices into fixed child paths. buyPowerup spends caps, adds one charge in SaveControll,
 * sets a status line and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupsBox : MonoBehaviour {

	#region Declerations

	public GameObject powerups;
	public GameObject caps;
	public GameObject description;

	public GameObject btn_powerups;
	public GameObject btn_back;

	/// <summary>
	/// Prices shown in refresh and charged in buyPowerup; Start sets each one to 0.
	/// </summary>
	private int price_freeze;
	private int price_boost;
	private int price_fill;

	#endregion

	#region Constructor

	// Use this for initialization
	void Start () {
		price_freeze = 0;
		price_boost = 0;
		price_fill = 0;

		price_fill = 0;
	}

	#endregion

	#region Functionality

	/// <summary>
	/// Opening the panel redraws it and clears the old status text; the two menu buttons always
	/// show the opposite of the panel's state.
	/// </summary>
	public void setActiveBox(bool val){
		transform.GetChild (0).gameObject.SetActive (val);

		if (val) {
			refresh ();
			description.GetComponent<Text> ().text = string.Empty;
		}

		btn_powerups.gameObject.SetActive (!val);
		btn_back.gameObject.SetActive (!val);
	}

    /// <summary>
    /// Child 0 is boost, 1 is freeze and 2 is fill, an order different from the in-game buttons;
    /// inside each, child 1 holds the count and child 2 holds the price.
    /// </summary>
    private void refresh()
    {

        //CapsText
		caps.transform.GetChild(0).GetComponent<Text>().text = SaveControll.Caps.ToString();

		//Powerups
		powerups.transform.GetChild(0).GetChild(0).GetComponent<Text> ().text = "Turbo Boost";
        powerups.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = SaveControll.Powerup_boost.ToString();
		powerups.transform.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = price_boost.ToString();

		powerups.transform.GetChild(1).GetChild(0).GetComponent<Text> ().text = "Flaschen frieren";
        powerups.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = SaveControll.Powerup_freeze.ToString();
        powerups.transform.GetChild(1).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = price_freeze.ToString();

        powerups.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Kiste füllen";
        powerups.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = SaveControll.Powerup_fill.ToString();
        powerups.transform.GetChild(2).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = price_fill.ToString();
	}

    /// <summary>
    /// The case numbers follow the in-game order (0 fill, 1 freeze, 2 boost). The check is strictly
    /// greater, so with Caps 5 and a price of 5 the buy is refused.
    /// </summary>
    public void buyPowerup(int nr){
		switch (nr) {
		case 0:
            if (SaveControll.Caps > price_fill)
            {
				SaveControll.Powerup_fill += 1;
				SaveControll.Caps -= price_fill;
                description.GetComponent<Text>().text = "1x Powerup gekauft";
			} else {
				description.GetComponent<Text>().text = "Zu wenig Bierdeckel gesammelt!";
			}
			break;
		case 1:
			if (SaveControll.Caps > price_freeze) {
				SaveControll.Powerup_freeze += 1;
				SaveControll.Caps -= price_freeze;
                description.GetComponent<Text>().text = "1x Powerup gekauft";
			} else {
                description.GetComponent<Text>().text = "Zu wenig Bierdeckel gesammelt!";
			}
			break;
		case 2:
            if (SaveControll.Caps > price_boost)
            {
				SaveControll.Powerup_boost += 1;
				SaveControll.Caps -= price_boost;
                description.GetComponent<Text>().text = "1x Powerup gekauft";
			} else {
                description.GetComponent<Text>().text = "Zu wenig Bierdeckel gesammelt!";
			}
			break;
		}

		// Redraws after either outcome, so the caps total and counts match SaveControll.
		refresh ();
	}

	#endregion

}
