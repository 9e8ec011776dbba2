/*
 * Each frame records whether the pointer is over a UI element. When the left mouse button goes
 * down over UI, it plays a bottlecap sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIHoverListener : MonoBehaviour
{
    public bool isUIOverride { get; private set; }
    // Update is called once per frame
    void Update()
    {

        isUIOverride = EventSystem.current.IsPointerOverGameObject();
        // Each touch overwrites the result, so with several touches only the last one counts; with
        // no touches the mouse check stands.
        foreach (Touch touch in Input.touches)
        {
            int id = touch.fingerId;
            isUIOverride = EventSystem.current.IsPointerOverGameObject(id);
        }


        // On touch screens this also fires for taps, because Unity simulates mouse input from
        // touches by default.
        if(Input.GetMouseButtonDown(0))
        {
            if (isUIOverride)
            {
                GameObject obj = (GameObject)Resources.Load("Prefabs/Extras/Sound");
                obj = Instantiate(obj, transform.position, obj.transform.rotation, GameObject.Find("GameControll").transform);
                obj.GetComponent<SoundClip>().setAudioClip("bottlecap_open");
            }
        }
    }
}
