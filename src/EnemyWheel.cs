/*
 * Sets collided while the wheel touches a Ground-tagged collider. EnemyCar reads it to decide
 * which wheels to push.
 */
using UnityEngine;

public class EnemyWheel : MonoBehaviour {

    public bool collided;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            collided = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            collided = false;
        }
    }
}
