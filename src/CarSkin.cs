using UnityEngine;
using UnityEngine.UI;

public class CarSkin : MonoBehaviour {

    public int carskinnr;

    //Number of stars needed to buy this car in the car chooser.
    public int starstounlock;

    /// <summary>
    /// mainpart and wheels take the sprites from the same resource folder for car and skin.
    /// </summary>
    public GameObject mainpart;
    public GameObject wheels;

    //These are the crates (Only for the gameplay scene)
    public GameObject crates;
    public bool showcrates;

    //These are only saved for the refresh of the Sprites
    private int carnr;
    private int skinnr;
    private int cratesize;

    private bool ongui = true;

    /// <summary>
    /// A RectTransform means this car is shown in the UI as Image components; otherwise it uses
    /// SpriteRenderer components.
    /// </summary>
    void Awake() {
        //Check if this is a GUI Image or SpriteRenderer
        if(gameObject.GetComponent<RectTransform>() != null) {
            ongui = true;
        } else {
            ongui = false;
        }

        carnr = SaveControll.Currcar;
        skinnr = SaveControll.Currskin;
        cratesize = SaveControll.Cratesize;
        Debug.Log("onstart");
        refreshSprites();
        
    }

    //Refresh the Sprites
    public void refreshSprites() {

        //Load the current layout
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/Game/Cars/Car"+ carnr + "_" + skinnr);

        //When its a gui image its reloaded by another way
        if (ongui) {
            mainpart.GetComponent<Image>().sprite = sprites[0];

            for (int i = 0; i < wheels.transform.childCount; i++) {
                wheels.transform.GetChild(i).GetComponent<Image>().sprite = sprites[1];
            }
        } else {
            mainpart.GetComponent<SpriteRenderer>().sprite = sprites[0];

            for (int i = 0; i < wheels.transform.childCount; i++) {
                wheels.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprites[1];
            }
        }

        //Activate the crates if the showcrates variable is true
        if (showcrates) {
            crates.gameObject.SetActive(true);
            // Exactly one crate child, the one at index cratesize, stays active; all others are
            // hidden.
            for(int i = 0; i < crates.transform.childCount;i++) {
                if (i == cratesize) {
                    crates.transform.GetChild(i).gameObject.SetActive(true);
                } else {
                    crates.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        } else {
            crates.gameObject.SetActive(false);
        }

        Debug.Log("CARNR: " + carnr + " skinnr: " + skinnr + "cratesize" + cratesize);
    }

    //Set the car to show
    public void setCarNr(int carnr, int skinnr, int size) {
        this.carnr = carnr;
        this.skinnr = skinnr;
        this.cratesize = size;
        refreshSprites();
        Debug.Log("CARNR: " + this.carnr);
    }
     
    //Show or hide the crates.
    public void setCratesActive(bool value) {
        showcrates = value;

        if (showcrates) {
            crates.gameObject.SetActive(true);
            for (int i = 0; i < crates.transform.childCount; i++) {
                if (i == cratesize) {
                    crates.transform.GetChild(i).gameObject.SetActive(true);
                } else {
                    crates.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        } else {
            crates.gameObject.SetActive(false);
        }
    }

    //Activate or deactivate all the bottles which are childs of the current crate.
    public void setBottlesActive(bool val) {
        // Uses the saved crate size, not the cratesize field, so it can differ from a size passed
        // to setCarNr.
        GameObject current_crate = crates.transform.GetChild(SaveControll.Cratesize).gameObject;
        for (int i = 0; i < current_crate.transform.childCount; i++) {
            current_crate.transform.GetChild(i).gameObject.SetActive(val);
        }
    }

}
