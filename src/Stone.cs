/*
 * Handles a falling rock in two roles chosen by stonechild. A main stone picks one of two sprites
 * from the rocks sheet and spins every frame. It keeps its first child pinned to the top of the
 * camera view directly above it, and on any collision it spawns BreakStone and destroys itself.
 * Hitting a Bottle-tagged object also lowers the player's bottle count by one. A child stone is a
 * fragment: it gets a tiny random push, ignores collisions with parts of the player, and removes
 * its parent object after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stone : MonoBehaviour {

    private Object[] sprites;
    private SpriteRenderer rend;

    public bool stonechild;
    private Quaternion childrotation;

    void Start () {
        rend = GetComponent<SpriteRenderer>();
        
        // The casts below need entries 6 and 7 of the loaded set to be sprites.
        sprites = Resources.LoadAll("Sprites/Maps/Map1/rocks");

        // The integer Random.Range excludes its upper bound, so nr is 0 or 1 with equal chance.
        int nr = Random.Range(0, 2);
        if (nr == 1)
        {
            rend.sprite = (Sprite)sprites[6];
        }
        else
        {
            rend.sprite = (Sprite)sprites[7];
        }

        if(stonechild)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(0.001f, 0.01f));
            // The left and right pushes are drawn separately, so the net sideways force is their
            // difference and can point either way.
            GetComponent<Rigidbody2D>().AddForce(Vector2.left * Random.Range(0.001f, 0.01f));
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * Random.Range(0.001f, 0.01f));
        }

        if(!stonechild)
        {
            if (transform.childCount > 0)
            {
                // The child's starting world rotation is stored so Update can restore it after the
                // parent spins.
                childrotation = transform.GetChild(0).transform.rotation;
            }
        }
    }

    /// <summary>
    /// The stone turns this many degrees per frame, so how fast it spins depends on frame rate.
    /// </summary>
    private float rotatespeed = 1;
    // Update is called once per frame
    void Update () {
        if(!stonechild)
        {
            transform.Rotate(new Vector3(0, 0, rotatespeed));
        }

        else
        {
            //destroy after time
            StartCoroutine(waitForDestroy());
        }

        
        if (!stonechild && transform.childCount > 0)
        {
            GameObject obj = transform.GetChild(0).gameObject;
            Quaternion rot = obj.transform.rotation;
            
            // Converting the top-right screen corner at a depth equal to the camera's distance
            // gives a point on the z = 0 plane; only its y is used.
            Vector3 campos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, -Camera.main.transform.position.z));

            obj.transform.position = new Vector3(transform.position.x, campos.y, obj.transform.position.z);
            // Resetting the rotation every frame cancels the spin the child inherits from its
            // parent.
            obj.transform.rotation = childrotation;

            // The child stays at the top of the view, so once the stone has dropped below that
            // edge the child is above it and gets removed.
            if (obj.transform.position.y > transform.position.y)
            {
                Destroy(obj.gameObject);
            }
        }
    }

    IEnumerator waitForDestroy()
    {
        yield return new WaitForSeconds(4);
        // Destroying the parent removes this fragment and its siblings with it.
        Destroy(transform.parent.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!stonechild)
        {
            if (collision.transform.tag == "Bottle")
            {
                // The Player-tagged object must carry CarControll; the bottle count is read and
                // then written back one lower.
                int value = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr();
                GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().setBottlesNr(value - 1);
                Destroy(collision.gameObject);
                Destroy(gameObject);
            }
            // The break prefab is spawned for every collision, not only for bottle hits.
            GameObject obj = (GameObject)Resources.Load("Prefabs/Spawning/BreakStone", typeof(GameObject));
            Instantiate(obj, new Vector3(transform.position.x, transform.position.y, 0), obj.transform.rotation);
            Destroy(gameObject);
        }

        if(stonechild)
        {
            // Only colliders whose parent is tagged Player are ignored, and both objects must have
            // a CircleCollider2D.
            if(collision.transform.parent != null && collision.transform.parent.tag == "Player")
            {
                Physics2D.IgnoreCollision(gameObject.GetComponent<CircleCollider2D>(), collision.transform.GetComponent<CircleCollider2D>(), true);
            }
        }
    }
}
