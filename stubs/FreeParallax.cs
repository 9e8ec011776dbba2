// Replacement for the FreeParallax asset-store script, which no registry serves: moves its child
// layers sideways by Speed units a second.
using UnityEngine;

public class FreeParallax : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).position += new Vector3(Speed * Time.deltaTime, 0, 0);
    }
}
