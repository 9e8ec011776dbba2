/*
 * Spawns the Bottle prefab again and again, each time after a random wait between mintime and
 * maxtime. Each bottle appears at a random x between the two spawn points, at spawnpoint1's
 * height, with z forced to 0.
 */
using UnityEngine;

public class SpawnBottles : MonoBehaviour {

    public float maxtime;
    public float mintime;

    private GameObject spawnobject;

    public GameObject spawnpoint1;
    public GameObject spawnpoint2;

    private float counter;
    private float spawntime;


    void Start () {

        spawnobject = (GameObject)Resources.Load("Prefabs/Spawning/Bottle", typeof(GameObject));

        spawntime = Random.Range(mintime, maxtime);
    }
	
	// Update is called once per frame
	void Update () {
		// Frame time is added up until it reaches the current interval, which is then reset and
		// redrawn. With mintime 1 and maxtime 3, the gaps fall anywhere from 1 to 3 seconds, plus
		// up to one frame.
		if(counter < spawntime)
        {
            counter += Time.deltaTime;
        }
        else
        {
            counter = 0;
            spawntime = Random.Range(mintime, maxtime);
            // Random.Range(float, float) works with the spawn points in either order.
            Instantiate(spawnobject, new Vector3(Random.Range(spawnpoint1.transform.position.x, spawnpoint2.transform.position.x), spawnpoint1.transform.position.y, 0), spawnobject.transform.rotation);
        }
	}
}
