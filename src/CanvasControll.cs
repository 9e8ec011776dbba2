/*
 * Runs the in-level HUD: the bottle counter, the level and stone-zone timers, the enemy distance
 * markers, the pause box, the game-over box and the sound and music toggles. Start fills the pause
 * labels from Languages, caches game-over box children by fixed child index, and sets the volume
 * markers from the saved volumes. Update polls the player's CarControll every frame to refresh the
 * count and to hide or bring back the restart button around the bottle aim. Other scripts drive
 * the public setters; pausing sets Time.timeScale to 0, and restart and menu set it back to 1
 * before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasControll : MonoBehaviour {

    //UI Gameobjects
    public Text bottles_nr;
    public GameObject time;
    public GameObject testtime;
    public GameObject stonezonetime;
    public GameObject enemy_info;
    public GameObject gameoverbox;
    public GameObject pausebox;
    public GameObject btn_pause;
    public GameObject btn_restart;
    public GameObject btn_sound;
    public GameObject btn_music;

    //Vars
    private bool alreadyhadbottles;

    //For Gameoverbox
    private Text txt_gameover;
    private Text txt_gameoverbutton;
    private GameObject gameoverstar;
    private GameObject gameovercups;

    /// <summary>
    /// Child indexes must match the prefab layout: each pause box button holds its label as its
    /// first child, and the game-over box keeps the button at index 1, the message at 2, the star
    /// at 3 and the cups at 4.
    /// </summary>
    void Start() {

        //Set Gameover game text
        pausebox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Languages.searchElement("pause_continue");
        pausebox.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Languages.searchElement("pause_restart");
        pausebox.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Languages.searchElement("pause_menu");
        txt_gameover = gameoverbox.transform.GetChild(2).GetComponent<Text>();
        txt_gameoverbutton = gameoverbox.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        gameoverstar = gameoverbox.transform.GetChild(3).gameObject;
        gameovercups = gameoverbox.transform.GetChild(4).gameObject;

        // The first grandchild of each volume button is shown only while that saved volume is 0,
        // and setSoundVolume and setMusicVolume keep the same rule when toggling.
        if(SaveControll.Soundvol > 0){
            btn_sound.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        } else {
            btn_sound.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }

        if(SaveControll.Musicvol > 0){
            btn_music.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        } else {
            btn_music.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Update Bottles count and need Restart button
    /// </summary>
    void Update() {
        // Looks up the player by tag every frame and shows collected over aim, for example 4
        // bottles with an aim of 6 gives 4/6.
        bottles_nr.text = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr().ToString() + "/" + GameControll.aimbottles;

        //if player has Bootles 
        if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr() >= GameControll.aimbottles && !alreadyhadbottles){
            alreadyhadbottles = true;
            btn_restart.gameObject.SetActive(false);
        }

        // While bottles stay below the aim after it was reached, this starts a new delayed check
        // on every frame, not only once.
        if(alreadyhadbottles && GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr() < GameControll.aimbottles){
                StartCoroutine(showBtnRestart());
        }
    }

    IEnumerator showBtnRestart(){
        yield return new WaitForSeconds(3);

        // WaitForSeconds counts scaled time, so the wait stalls while paused; the button comes
        // back only if bottles are still below the aim after 3 seconds.
        if(alreadyhadbottles && GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr() < GameControll.aimbottles){
            btn_restart.gameObject.SetActive(true);
        }       
    }

    /// <summary>
    /// Set Music Volume
    /// </summary>
    public void setMusicVolume(){
        // Toggles on the saved value: any positive music volume is muted to 0, otherwise music is
        // restored to 0.2, and the marker is shown while muted.
        if(SaveControll.Musicvol > 0){
            GameObject.Find("GameControll").GetComponent<GameControll>().setMusicVolume(0);
            btn_music.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        } else {
            GameObject.Find("GameControll").GetComponent<GameControll>().setMusicVolume(0.2f);
            btn_music.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }

    }
    
    /// <summary>
    /// Set Sound Volume
    /// </summary>
    public void setSoundVolume(){
        if(SaveControll.Soundvol > 0){
            GameObject.Find("GameControll").GetComponent<GameControll>().setSoundVolume(0);
            btn_sound.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        } else {
            GameObject.Find("GameControll").GetComponent<GameControll>().setSoundVolume(1);
            btn_sound.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the enemy info UI information
    /// </summary>
    public void setEnemyInfoActive(bool val, int dir){
        enemy_info.transform.GetChild(dir).gameObject.SetActive(val);
    }

    public void setEnemyInfoText(int dir, float distance){
        // Rounds first and then drops the sign, so a distance of -12.6 shows as 13 m.
        enemy_info.transform.GetChild(dir).GetChild(0).GetComponent<Text>().text = Mathf.Abs(Mathf.RoundToInt(distance)).ToString() + " m"; 
    }
    
    
    /// <summary>
    /// Knopf zur Aktivierung des Pause-Menues.
    /// Es wird ein GameObject von dem der Pause-Text hängt aktiviert/deaktiviert.
    /// In dessen Child aber auch auf andere UI-Objekte.
    /// </summary>
    public void pauseBoxActive(bool value){
        btn_pause.gameObject.SetActive(!value);
        pausebox.gameObject.SetActive(value);
        // Restart is hidden while paused because the pause box has its own restart entry, and stays
        // hidden once the bottle aim was reached; Update brings it back when bottles are lost.
        btn_restart.gameObject.SetActive(!value && !alreadyhadbottles);

        // A timeScale of 0 stops physics and scaled time, but Update and UI input keep running, so
        // the pause box buttons still respond.
        if(value) {
            Time.timeScale = 0;
        } else {
            Time.timeScale = 1;
        } 
    }

    /// <summary>
    /// Restart PlayRoom
    /// </summary>
    public void restartGame() {
        // timeScale carries over to the next scene, so it is reset first or a restart from the
        // pause box would load a frozen level.
        Time.timeScale = 1;
        SceneManager.LoadScene("PlayRoom");
    }

    /// <summary>
    /// Goto Menu
    /// </summary>
    public void goToMenu() {
        // The menu scene name is built from the world number, for example world 2 loads Levels2,
        // and the level number is reset to 0.
        Time.timeScale = 1;
        SceneManager.LoadScene("Levels" + GameControll.world);
        GameControll.level = 0;
    }

    /// <summary>
    /// Testtime-test
    /// </summary>
    public void setTestTimeActive(bool value){
        testtime.gameObject.SetActive(value);
    }

    public void setTestTime(float time){
        testtime.GetComponent<Text>().text = time.ToString();
    }

    /// <summary>
    /// Counter für Stonezone
    /// </summary>
    /// <param name="time"></param>
    public void setStonezoneTime(float time){
        // Zero or negative hides the counter; a positive value is rounded to whole seconds, for
        // example 2.4 shows 2.
        if(time > 0){
            stonezonetime.gameObject.SetActive(true);
            stonezonetime.transform.GetChild(0).GetComponent<Text>().text = Mathf.RoundToInt(time).ToString();
        } else {
            stonezonetime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Set Time With text
    /// </summary>
    /// <param name="time"></param>
    public void setTime(float time){
        if(time > 0){
            // Shows or hides the timer's parent container rather than the text itself, and clears
            // the text when hiding it.
            this.time.transform.parent.gameObject.SetActive(true);
            this.time.GetComponent<Text>().text = Mathf.RoundToInt(time).ToString();
        } else {
            this.time.transform.parent.gameObject.SetActive(false);
            this.time.GetComponent<Text>().text = string.Empty;
        }
    }


    /******************************************
     * GameOver-wird in LvlController aufgerufen
     ******************************************/
    public void setStarActive(bool value){
        gameoverstar.gameObject.SetActive(value);
    }

    /// <summary>
    /// aktiviert ui element für Cups
    /// </summary>
    public void setCupActive(bool value, int cups){
        gameovercups.gameObject.SetActive(value);
        gameovercups.transform.GetChild(0).GetComponent<Text>().text = "+" + cups.ToString();
    }
    /// <summary>
    /// Aktiviert die Gameoverbox und setzt den Text 
    /// </summary>
    public void setGameOverText(string gameovertext, string buttontext){
        // Sets the gameover flag on the main camera's LevelControll, which CanvasDistance reads to
        // stop moving its car icon.
        btn_pause.gameObject.SetActive(false);
        gameoverbox.SetActive(true);
        txt_gameover.text = gameovertext;
        txt_gameoverbutton.text = buttontext;
        Camera.main.GetComponent<LevelControll>().gameover = true;

        // When the aim was missed, a Sound prefab is spawned under GameControll to play
        // level_failed and the cups are hidden, overriding an earlier setCupActive(true); a later
        // call would show them again.
        if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarControll>().getBottlesNr() < GameControll.aimbottles){
            GameObject obj_sound = (GameObject) Resources.Load("Prefabs/Extras/Sound");
            obj_sound = Instantiate(obj_sound, transform.position, obj_sound.transform.rotation, GameObject.Find("GameControll").transform);
            obj_sound.GetComponent<SoundClip>().setAudioClip("level_failed");
            gameovercups.gameObject.SetActive(false);
        }  
    }
}
