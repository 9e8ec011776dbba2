/*
 * Plays one sound and then cleans up after itself. setAudioClip loads the clip from
 * Resources/Sounds, starts playback at the saved sound volume and sets a flag. Once that flag is
 * set, Update destroys the whole GameObject after the AudioSource stops.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundClip : MonoBehaviour
{
    private AudioClip clip;
    public string path;

    private bool alreadyplayed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The flag keeps an object whose clip was never set from being destroyed on its first
		// frame, when isPlaying is still false.
		if(alreadyplayed)
        {
            if(!GetComponent<AudioSource>().isPlaying)
            {
                Destroy(gameObject);
            }
        }
	}

    public void setAudioClip(string path)
    {
        this.path = path;
        clip = (AudioClip)Resources.Load("Sounds/" + path, typeof(AudioClip));
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
        alreadyplayed = true;
        // The volume is applied after Play is called; AudioSource volume changes take effect on a
        // clip that is already playing.
        GetComponent<AudioSource>().volume = SaveControll.Soundvol;
    }

    public void setVolume(float vol)
    {
        GetComponent<AudioSource>().volume = vol;
    }
}
