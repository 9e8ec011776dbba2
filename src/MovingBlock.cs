/*
 * Moves a block back and forth between the positions of its first two children, along x or y, and
 * reverses whenever it passes either end.
 */
using UnityEngine;

public class MovingBlock : MonoBehaviour {

    public bool horizontal, startonotherside;
    public float moveSpeed;
    private float stop1, stop2;



    // Use this for initialization
    void Start () {

        // The limits are read once, and child 0 must be the lower end and child 1 the higher.
        if (horizontal)
        {
            stop1 = transform.GetChild(0).transform.position.x;
            stop2 = transform.GetChild(1).transform.position.x;
        }
        else
        {
            stop1 = transform.GetChild(0).transform.position.y;
            stop2 = transform.GetChild(1).transform.position.y;
        }


        // This only flips the starting direction; the limits stay the same.
        if (startonotherside)
            moveSpeed *= -1;

    }
	
	// Update is called once per frame
	void Update () {

        if (horizontal)
            transform.position += new Vector3(moveSpeed, 0, 0);
        else
            transform.position += new Vector3(0, moveSpeed, 0);



        // The step is moveSpeed per frame, and reversing just flips its sign.
        if (horizontal)
        {
            if (transform.position.x < stop1 || transform.position.x > stop2)
            {
                moveSpeed *= -1;
            }
        }
        else
        {
            if (transform.position.y < stop1 || transform.position.y > stop2)
            {
                moveSpeed *= -1;
            }
        }


    }
}
