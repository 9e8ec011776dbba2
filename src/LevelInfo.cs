/*
 * Measures a level along the x axis from its start marker. It gives the full length to the camera
 * stop and how far the objects tagged Aim and Player lie from the start, all as absolute values.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {

    public GameObject start, camstop;
    private float distance;
    public bool snowing;


    void Start()
    {
        // Snow is switched on through the LevelControll on the main camera, so that component must
        // be there.
        if (snowing)
        {
            Camera.main.GetComponent<LevelControll>().snow.gameObject.SetActive(true);
        }
    }


    public float getDistance()
    {
        float start = this.start.transform.position.x;
        float stop = camstop.transform.position.x;

        distance = Mathf.Abs(start - stop);

        return distance;
    }

    public float getAimPos()
    {
        GameObject aim = GameObject.FindGameObjectWithTag("Aim").gameObject;

        float aimpos = Mathf.Abs(aim.transform.position.x - start.transform.position.x);

        return aimpos;

    }

    public float getPlayerPos()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player").gameObject;

        float playerpos = Mathf.Abs(player.transform.position.x - start.transform.position.x);

        return playerpos;
    }

}//End of class
