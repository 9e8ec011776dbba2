using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Garage entry for one car: builds the preview and its shield and sets the locked or unlocked look
/// from the star count.
/// </summary>
public class CarChooseCar : MonoBehaviour
{
    private GameObject shield;

    public int carnr;
    public int starstounlock;

    private GameObject beercrate;

    //Das Object des Wagens hier als GameObject. Ist eine Vorschau des Cars
    private GameObject obj_car;

    public int price;
    public int price_speed;
    public int price_rot;
    public int price_brake;
    public int price_stab;
    public int price_crate;

    //MAX-Werte der einzelnen Werte
    public int max_speed;
    public int max_rot;
    public int max_brake;
    public int max_stab;
    public int max_crate;

    /// <summary>
    /// Lädt die Vorschaubilder aller Autos, die im CarChoose Menü angezeigt werden
    /// </summary>
    void Start()
    {

        //Prefab des Wagens, der hier geladen werden soll
        GameObject load_car = (GameObject)Resources.Load("Prefabs/Game/Cars/Car" + carnr,
            typeof(GameObject));

        int stars = SaveControll.Stars;
        int currcar = SaveControll.Currcar;
 
        //Wagenmit seinen eigewnschaften laden
        obj_car = (GameObject)Resources.Load("Prefabs/UI/Cars/Car" + carnr, typeof(GameObject));
        obj_car = Instantiate(obj_car,new Vector3(transform.position.x, 0,0), 
            obj_car.transform.rotation);
        obj_car.transform.SetParent(transform);
        int cratesize = PlayerPrefs.GetInt("CAR_CRATE" + carnr);
        obj_car.GetComponent<CarSkin>().setCarNr(carnr,
                PlayerPrefs.GetInt("CAR_SKIN" + carnr), cratesize);
        // The crate child index is the car's saved crate size, so the preview shows the crate the
        // player owns.
        beercrate = obj_car.GetComponent<CarSkin>().crates.transform.GetChild(cratesize).gameObject; //Gibt letztendlich das Crate dieses Autos mit der Mehrwegskin

        //Shield laden
        shield = (GameObject)Resources.Load("Prefabs/UI/Cars/CarShield", typeof(GameObject));
        shield = Instantiate(shield, new Vector3(transform.position.x, 6, 0),
            shield.transform.rotation);
        shield.transform.SetParent(transform);

        //Button wählt das Auto aus
        shield.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(()=> 
        {Camera.main.GetComponent<CarChoose>().chooseCar(carnr);});

        //Button Soll zur UpgradBox kommen
        shield.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(()=>{
            GameObject.Find("CarUpgradeBox").GetComponent<UpgradeBox>().setActiveBox(true);
        });



        //Text auf der Choose Schaltfläche aktualisieren
        shield.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = 
            Languages.searchElement("carchoose_shield");




        //Status - Toggles der Auswahlbuttons am Anfang
        //checkt, ob Auto schon freigeschalten wurde
        //wenn ja, dann Shield togglen
        if(stars >= starstounlock){
            //toggles für das angezeigte Auto
            beercrate.gameObject.SetActive(true);
            shield.transform.GetChild(1).gameObject.SetActive(false);
            shield.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            shield.transform.GetChild(0).GetComponent<Image>().enabled = true;

            //checken, ob aktuelles Auto das ist, was auf dem Bildschirm angezeigt wird

            if(carnr == currcar){
                //toggles für das im Game gefahrenen Auto
                shield.transform.GetChild(0).gameObject.SetActive(false);
                shield.transform.GetChild(1).gameObject.SetActive(false);
                shield.transform.GetChild(2).gameObject.SetActive(true);
            }       
        
        //falls nicht, dann das Auto komplett schwarz darstellen
        } else {
            beercrate.SetActive(false);
            shield.transform.GetChild(0).GetComponent<Image>().enabled = false;
            shield.transform.GetChild(1).gameObject.SetActive(true);
            shield.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            shield.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = 
                SaveControll.Stars + "/" + starstounlock.ToString();
            // Locked cars are drawn as a black silhouette, with the body and both wheels tinted
            // black.
            transform.GetChild(0).GetComponent<CarSkin>().mainpart.GetComponent<Image>().color = Color.black;
            transform.GetChild(0).GetComponent<CarSkin>().wheels.transform.GetChild(0).
                GetComponent<Image>().color = Color.black;
            transform.GetChild(0).GetComponent<CarSkin>().wheels.transform.GetChild(1).
                GetComponent<Image>().color = Color.black;   
        }
    }
    

    public GameObject getShieldObj(){
        return shield;
    }
}
