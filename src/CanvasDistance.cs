/*
 * Moves a car icon along a progress bar toward a bottle aim icon in proportion to the player's
 * position in the level. Start takes the level length and aim position from LevelInfo, uses the
 * starting screen gap between the two icons as the bar length, and loads the sprite for the saved
 * car and skin. Update moves the icon until game over, then deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasDistance : MonoBehaviour
{
    //The objects to be positioned
    public GameObject carimage;
    public GameObject aimimage;

    //Vars
    private GameObject level;

    private float realdistance;
    private float canvasdistance;
    private float playerdist;
    private float aimdist;

    private float canvaspos_x;
    private float canvaspos_startx;

    void Start()
    {
        level = GameObject.FindGameObjectWithTag("Level");
        realdistance = level.GetComponent<LevelInfo>().getDistance();
        aimdist = level.GetComponent<LevelInfo>().getAimPos();
        canvasdistance = getCanvasDistance();

        canvaspos_startx = carimage.transform.position.x;

        int currcar = SaveControll.Currcar;
        int currskin = SaveControll.Currskin;
        Sprite car_image = (Sprite) Resources.Load("Sprites/GUI/Cars/Car" + currcar + "_" + currskin,
            typeof(Sprite));

        carimage.GetComponent<Image>().sprite = car_image;

        // Level units map onto the bar, for example a 400-unit gap over a 1000-unit level with the
        // aim at 800 places the aim icon 320 units right of the car.
        float pos_x = canvaspos_startx + aimdist * canvasdistance/realdistance;

        //Bottleaim set position
        aimimage.transform.position = new Vector3(pos_x, carimage.transform.position.y, carimage.transform.position.z);
    }

    void Update()
    {
        if(!Camera.main.GetComponent<LevelControll>().gameover){
            playerdist = level.GetComponent<LevelInfo>().getPlayerPos();
            canvaspos_x = canvaspos_startx + playerdist * canvasdistance/realdistance;
            carimage.transform.position = new Vector3(canvaspos_x, carimage.transform.position.y, carimage.transform.position.z);
        } else {
            gameObject.SetActive(false);
        }
    }

    public float getCanvasDistance(){
        float obj1_x = carimage.transform.position.x;
        float obj2_x = aimimage.transform.position.x;
        canvasdistance = Mathf.Abs(obj1_x - obj2_x);
        return canvasdistance;
    }
}
