using UnityEngine;

/// <summary>
/// Lives on the persistent "GameControll" object: holds the chosen world and level for the level
/// scene, and plays the music on its AudioSource at the stored volume.
/// </summary>
public class GameControll : MonoBehaviour {

    //Set by the LevelCrate that is opened, read by the level scene; level 1 until then, so the
    //level scene also starts on its own
    public static int world, level = 1, gamemode, aimbottles;
    public static float time;
    public static bool startwithbottles, waitfortimeover;

    // The garage scrolls until a box opens.
    public static bool scrolling = true;

    void Awake () {
        // Reading Currworld also primes the world that SaveControll builds its keys with.
        world = SaveControll.Currworld;
    }

    public void setMusicVolume(float vol) {
        SaveControll.Musicvol = vol;
        GetComponent<AudioSource>().volume = vol;
    }

    public void setSoundVolume(float vol) {
        SaveControll.Soundvol = vol;
    }

    public void setMusic(string name) {
        AudioSource music = GetComponent<AudioSource>();
        music.clip = (AudioClip)Resources.Load("Sounds/" + name, typeof(AudioClip));
        music.volume = SaveControll.Musicvol;
        music.Play();
    }
}
