// Replacement for Ferr.Example.InfiniteTerrainCamera from an asset-store terrain package, which no
// registry serves: while enabled, keeps its camera over the object tagged Player on x.
using UnityEngine;

namespace Ferr.Example
{
    public class InfiniteTerrainCamera : MonoBehaviour
    {
        void Update()
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
                transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
        }
    }
}
