/*
 * Spawns the Stone prefab at random intervals between mintime and maxtime. Each stone is placed at
 * a random x between the two spawn points, at spawnpoint1's height, with z set to 0.
 */
using UnityEngine;

public class SpawnStones : MonoBehaviour {

    public float maxtime;
    public float mintime;

    private GameObject spawnobject;

    public GameObject spawnpoint1;
    public GameObject spawnpoint2;

    private float counter;
    private float spawntime;

    void Start()
    {
        spawnobject = (GameObject)Resources.Load("Prefabs/Spawning/Stone", typeof(GameObject));
        spawntime = Random.Range(mintime, maxtime);
    }
    // Update is called once per frame
    void Update () {
        // The wait is counted with Time.deltaTime, so it does not depend on frame rate, although a
        // spawn can land up to one frame late.
        if (counter < spawntime)
        {
            counter += Time.deltaTime;
        }
        else
        {
            counter = 0;
            spawntime = Random.Range(mintime, maxtime);
            // The next interval is drawn before spawning, so every gap is sampled on its own.
            Instantiate(spawnobject, new Vector3(Random.Range(spawnpoint1.transform.position.x, spawnpoint2.transform.position.x), spawnpoint1.transform.position.y, 0), spawnobject.transform.rotation);
        }
    }
}
