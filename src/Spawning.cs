/*
 * Timed spawner that selectedobj switches between bottles (0) and stones (1) in Awake. While
 * spawning is true, Update emits one object per random interval at the higher of the two spawn
 * points. Bottles land at an x between the spawn points. Stones land within 15 units of the
 * player's x and get a random gravity scale, so they fall around wherever the player currently is.
 * Other components such as Stonezone switch spawning on and off.
 */
using UnityEngine;

public class Spawning : MonoBehaviour {

    public float maxtime;
    public float mintime;
    
    public GameObject spawnpoint1;
    public GameObject spawnpoint2;
    
    /// <summary>
    /// HideInInspector still serializes the field, so the value Awake reads comes from the saved
    /// scene or prefab data, or defaults to 0.
    /// </summary>
    [HideInInspector]
    public int selectedobj;
    
    [HideInInspector]
    public GameObject spawnobject;

    private float counter;
    private float spawntime;

    public bool spawning;


	/// <summary>
	/// Awake runs before any Start, so Stonezone.Start setting spawning to false overrides the true
	/// set here.
	/// </summary>
	void Awake ()
    {
        spawning = true;
        spawntime = Random.Range(mintime, maxtime);

		// Any value other than 0 or 1 leaves spawnobject null.
		switch(selectedobj)
        {
            case 0:
                spawnobject = (GameObject)Resources.Load("Prefabs/Spawning/Bottle", typeof(GameObject));
                // Only the bottle spawner tags its own object as "Beerzone".
                transform.tag = "Beerzone";
                break;
            case 1:
                spawnobject = (GameObject)Resources.Load("Prefabs/Spawning/Stone", typeof(GameObject));
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (spawning)
        {
            if (counter < spawntime)
            {
                counter += Time.deltaTime;
            }
            else
            {
                counter = 0;
                spawntime = Random.Range(mintime, maxtime);

                float height;
                // The higher of the two points is used, so spawn objects start at the top edge
                // whichever point is placed above.
                if(spawnpoint1.transform.position.y > spawnpoint2.transform.position.y)
                {
                    height = spawnpoint1.transform.position.y;
                }
                else
                {
                    height = spawnpoint2.transform.position.y;
                }

                if (selectedobj == 0)
                {
                    Instantiate(spawnobject, new Vector3(Random.Range(spawnpoint1.transform.position.x, spawnpoint2.transform.position.x), height, 0), spawnobject.transform.rotation);
                }
                else
                {
                    // The player is looked up by tag on each stone spawn, so the target follows
                    // the player's position at that moment.
                    Vector3 playerpos = GameObject.FindGameObjectWithTag("Player").transform.position;
                    GameObject item = Instantiate(spawnobject, new Vector3(Random.Range(playerpos.x - 15, playerpos.x + 15), height, 0), spawnobject.transform.rotation);
                    // A gravity scale from 0.5 to 1.2 gives each stone a different fall speed.
                    item.GetComponent<Rigidbody2D>().gravityScale = Random.Range(0.5f, 1.2f);
                }
            }
        }
	}
}
