/*
 * Scrolls the car-choice camera sideways by mouse drag and records the chosen car. Start shows the
 * saved star count and, outside the Worlds scene, centres the camera on the saved car within the
 * CamStop1 and CamStop2 limits. Update anchors a drag on press and moves the camera while the
 * button is held, but only while GameControll.scrolling is true. chooseCar swaps the shield states
 * and saves car, skin and bottle capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarChoose : MonoBehaviour {

    private GameObject stop1;
    private GameObject stop2;
    public GameObject cars;
    public GameObject star;
    private int currcar;
    private int carlocked;

    private Vector3 hit_position = Vector3.zero;
	private Vector3 current_position = Vector3.zero;
	private Vector3 camera_position = Vector3.zero;

    void Start() {

        star.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("STARS").ToString();
        // CURRCAR is 1-based, so car n sits at child n-1 of Cars.
        currcar = PlayerPrefs.GetInt("CURRCAR");
        cars = GameObject.Find("Cars").gameObject;
        stop1 = GameObject.Find("CamStop1").gameObject;
        stop2 = GameObject.Find("CamStop2").gameObject;

        // The camera jumps to the saved car only if it starts strictly between the stops, and it
        // is then clamped to them.
        if(SceneManager.GetActiveScene().name != "Worlds"){
            if(transform.position.x > stop1.transform.position.x){
                if(transform.position.x < stop2.transform.position.x){
                    transform.position = new Vector3(cars.transform.GetChild(currcar-1).transform.position.x,transform.position.y, transform.position.z);
                }
            }
            if(transform.position.x <= stop1.transform.position.x){
                transform.position = new Vector3(stop1.transform.position.x, transform.position.y, transform.position.z);
            }
            if(transform.position.x >= stop2.transform.position.x){
                transform.position = new Vector3(stop2.transform.position.x, transform.position.y, transform.position.z);
            }
        }
    }

    void Update(){
        if (Input.GetMouseButtonDown(0)){
            hit_position = Input.mousePosition;
            camera_position = transform.position;
        }
        if (Input.GetMouseButton(0)){
            current_position = Input.mousePosition;

            if(GameControll.scrolling){
                LeftMouseDrag();
            }
        } 
    }

    void LeftMouseDrag() {
        // Both screen points get the same z before conversion, so their difference is the drag in
        // world units.
        current_position.z = hit_position.z = camera_position.y;
        Vector3 direction = Camera.main.ScreenToWorldPoint(current_position) -
            Camera.main.ScreenToWorldPoint(hit_position);
        // Negated so the view follows the pointer: dragging right moves the camera left.
        direction = direction * (-1);

        Vector3 position = camera_position + direction;
        position = new Vector3(position.x, transform.position.y, -10);

        // A position at or beyond a stop is dropped rather than clamped, so the camera stays where
        // it was that frame.
        if(position.x > stop1.transform.position.x){
            if(position.x < stop2.transform.position.x){
                transform.position = position;
            }
        }
        
    }

    /// <summary>
    /// Goto Menu
    /// </summary>
    public void goToMenu() {
        SceneManager.LoadScene("Levels" + GameControll.world);
    }

    /// <summary>
    /// Auto, das mit Beginn der Szene am angzeigten Wagen hält.
    /// Toggles für diesen Wagen.
    /// </summary>
    public void chooseCar(int carnr){

        //Toggles in the Car3D Scripts anpassen
        GameObject toggle = cars.transform.GetChild(carnr-1).GetComponent<CarChooseCar>().getShieldObj();
        // The chosen car shows only shield child 2 and the previous car goes back to child 0; if
        // the same car is chosen again, the reset runs last and leaves child 0 showing.
        toggle.transform.GetChild(0).gameObject.SetActive(false);
        toggle.transform.GetChild(1).gameObject.SetActive(false);
        toggle.transform.GetChild(2).gameObject.SetActive(true);

        //alten Wagen toggles zurücksetzen
        int lastcar = SaveControll.Currcar;
        // Uses the car saved before this call, since Currcar is overwritten only after this reset.
        toggle = cars.transform.GetChild(lastcar-1).GetComponent<CarChooseCar>().getShieldObj();
        toggle.transform.GetChild(0).gameObject.SetActive(true);
        toggle.transform.GetChild(1).gameObject.SetActive(false);
        toggle.transform.GetChild(2).gameObject.SetActive(false);

        //Angezeigten Wagen auf aktuelle Auswahl setzen
        SaveControll.Currcar = carnr;

        //Wagen im Spiel auf die verwendezu Skin stellen

        SaveControll.Currskin = PlayerPrefs.GetInt("CAR_SKIN" + carnr); 

        // The skin comes from the CAR_SKIN key for this car, and the bottle maximum is the child
        // count of the crate at the saved Cratesize index under this car's CarSkin.
        CarSkin carskin = GameObject.Find("Cars").transform.GetChild(carnr-1).GetChild(0).GetComponent<CarSkin>();

        //Bottlesetzen
        SaveControll.Maxbottles = carskin.crates.transform.GetChild(SaveControll.Cratesize).childCount;

    }

}
