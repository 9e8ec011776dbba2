/*
 * Drifts a background cloud to the right at a random speed. When it passes 15 units beyond the
 * CamStop2 object, it wraps to 15 units before CamStop1. The integer Random.Range gives a depth
 * from 5 to 14, picked again on each wrap.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

    GameObject stop1;
    GameObject stop2;

    float movespeed = 0.01f;
    public string LAYER_NAME;

    // Use this for initialization
    void Start () {
        // An empty layer name falls back to Background1.
        if (LAYER_NAME == string.Empty)
        {
            LAYER_NAME = "Background1";
        }
        stop1 = GameObject.Find("CamStop1").gameObject;
        stop2 = GameObject.Find("CamStop2").gameObject;
        transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(5, 15));
        movespeed = Random.Range(0.005f, 0.01f);
        GetComponent<SpriteRenderer>().sortingLayerName = LAYER_NAME;
        GetComponent<SpriteRenderer>().sortingOrder = -2;
    }
	
	// Update is called once per frame
	void Update () {
        if (transform.position.x < stop2.transform.position.x + 15)
        {
            transform.position += new Vector3(movespeed, 0, 0);
        } else
        {
            // A new depth is picked at the wrap, while the y position stays the same.
            transform.position = new Vector3(stop1.transform.position.x - 15, transform.position.y, Random.Range(5, 15));
        }
        
	}
}
