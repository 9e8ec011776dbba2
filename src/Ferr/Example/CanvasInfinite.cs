/*
 * Runs the HUD and game-over rules for the endless mode. Start localises the pause buttons, shows
 * the saved record, spawns the world prefab for the saved world, enables InfiniteTerrainCamera and
 * finds the player and StartPos. Update tracks the furthest distance and the bottle count, then
 * ends the run either when the active crate is empty after the car's first collision or after a
 * 10-second countdown that runs while the bottle count is 0. gameOver freezes time and stores a
 * new record, and restart and menu unfreeze it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Ferr.Example
{
    public class CanvasInfinite : MonoBehaviour {

        //Gameobjects
        private float counter;
        private int bottle_nr;
        /// <summary>
        /// Seconds left in the no-bottles countdown; 10 is both its start value and the value
        /// Update resets it to.
        /// </summary>
        private float gameovercounter;

        private GameObject player;
        public GameObject ui_time;
        public GameObject ui_bottle;
        public GameObject ui_record;
        public GameObject btn_pause;
        public GameObject btn_music;
        public GameObject btn_sound;
        public GameObject btn_resume;
        public GameObject bn_restart;
        public GameObject btn_menu;
        public GameObject pausebox;
        public GameObject gameoverbox;
        public GameObject gameoverCounter;

        /// <summary>
        /// Distance is measured only along x from this point.
        /// </summary>
        private Vector3 startpos;

        void Start() {
            gameovercounter = 10;
            btn_resume.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("pause_continue");
            bn_restart.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("pause_restart");
            btn_menu.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("pause_menu");

            ui_record.transform.GetChild(0).GetComponent<Text>().text = SaveControll.InfiniteDist + " m";

            //Load world
            GameObject obj_level = (GameObject)Resources.Load("Prefabs/Levels/Infinite/Infinite_World" + 
                SaveControll.Currworld);
            // Player and StartPos are looked up after this, so objects from the spawned world can
            // be found.
            Instantiate(obj_level, Vector3.zero, obj_level.transform.rotation);

            Camera.main.GetComponent<InfiniteTerrainCamera>().enabled = true;

            player = GameObject.FindGameObjectWithTag("Player");
            startpos = GameObject.Find("StartPos").transform.position;

            // The marker child of each volume button is shown only while that saved volume is 0.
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

        void Update() {
            if(!Camera.main.GetComponent<LevelControll>().gameover){
                // counter keeps the furthest distance reached, for example reaching 120 m and
                // backing up to 100 m still shows 120 m.
                float distance = Mathf.Abs(startpos.x - player.transform.position.x);
                if(distance > counter){
                    counter = distance;
                }
                ui_time.transform.GetChild(0).GetComponent<Text>().text = Mathf.RoundToInt(counter) + " m";

                // bottle_nr is read only while a player reference is held; otherwise the player is
                // looked up again by tag.
                if(player == null){
                    player = GameObject.FindGameObjectWithTag("Player");
                } else {
                    bottle_nr = player.GetComponent<CarControll>().getBottlesNr();
                }
                ui_bottle.transform.GetChild(0).GetComponent<Text>().text = bottle_nr.ToString();
            }

            // Ends the run once the crate at the saved Cratesize index has no children and the car
            // has had its first collision, hiding the countdown first.
            if(player.GetComponent<CarSkin>().
                crates.transform.GetChild(SaveControll.Cratesize).childCount <= 0 &&
                player.GetComponent<CarControll>().firstcollision){

                    if(gameoverCounter.gameObject.activeSelf){
                        gameoverCounter.gameObject.SetActive(false);
                    }

                    if(!Camera.main.GetComponent<LevelControll>().gameover){
                        gameOver("Alle Flaschen verloren");
                    }
            }


            if(player.GetComponent<CarControll>().getBottlesNr() <= 0){
                //Wenn keine bottles mehr da. Countdown wird gestartet um in der Zeit von einer Gameover-Situation zur
                //Gameover Situation zu kommen
                if(gameovercounter > 0){

                    if(!Camera.main.GetComponent<LevelControll>().gameover){
                        // Counts down in scaled time, so it stops while paused; the text shows
                        // rounded seconds, for example 7.3 shows 7.
                        gameovercounter -= Time.deltaTime;

                        if(!gameoverCounter.gameObject.activeSelf){
                            gameoverCounter.gameObject.SetActive(true);
                        }
                        gameoverCounter.transform.GetChild(0).GetComponent<Text>().text = 
                        Languages.searchElement("counter_gameover") + "\n" + Mathf.RoundToInt(gameovercounter).ToString();
                    }

                } else {

                    if(gameoverCounter.gameObject.activeSelf){
                        gameoverCounter.gameObject.SetActive(false);
                    }

                    // Checking gameover first keeps gameOver from running again on later frames,
                    // since Update keeps running while time is frozen.
                    if(!Camera.main.GetComponent<LevelControll>().gameover){
                        gameOver("Keine Flaschen mehr!");
                    }
                }

            } else {
                // Any bottle regained restores the full 10 seconds and hides the countdown.
                if(gameovercounter != 10){
                    gameovercounter = 10;
                }
                if(gameoverCounter.gameObject.activeSelf){
                    gameoverCounter.gameObject.SetActive(false);
                }
            }
        }

        public void gameOver(string gameovertext) {
            gameoverbox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = gameovertext;
            // timeScale stays 0 until restartRoom or goToMenu set it back to 1.
            Time.timeScale = 0;
            Camera.main.GetComponent<LevelControll>().gameover = true;
            gameoverbox.gameObject.SetActive(true);
            // counter is rounded in place before it is shown and saved, so the record is whole
            // metres, for example 153.6 becomes 154.
            counter = Mathf.RoundToInt(counter);
            gameoverbox.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = counter.ToString() + " m";

            //save counter in highscorelist
            if(counter > SaveControll.InfiniteDist){
                // Only a longer run replaces the stored record, and the box then shows the best
                // distance.
                SaveControll.InfiniteDist = counter;
            }
            gameoverbox.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = 
            SaveControll.InfiniteDist.ToString() + " m";
        }

        /// <summary>
        /// Restart InfiniteRoom
        /// </summary>
        public void restartRoom() {
            Time.timeScale = 1;
            // The scene name is fixed; the world shown is chosen in Start from
            // SaveControll.Currworld.
            SceneManager.LoadScene("Infinitive_World1");
        }

        /// <summary>
        /// Goto Menu
        /// </summary>
        public void goToMenu() {
            Time.timeScale = 1;
            // Returns to the level list of the saved world and clears startwithbottles.
            SceneManager.LoadScene("Levels" + SaveControll.Currworld);
            GameControll.startwithbottles = false;
        }


        /// <summary>
        /// Knopf zur Aktivierung des Pause-Menues.
        /// Es wird ein GameObject von dem der Pause-Text hängt aktiviert/deaktiviert.
        /// In dessen Child aber auch auf andere UI-Objekte.
        /// </summary>
        public void pauseBoxActive(bool value){
            btn_pause.gameObject.SetActive(!value);
            pausebox.gameObject.SetActive(value);

            // Freezing scaled time also stalls the no-bottles countdown while paused.
            if(value) {
                Time.timeScale = 0;
            } else {
                Time.timeScale = 1;
            }
        }


        /// <summary>
        /// Set Music Volume
        /// </summary>
        public void setMusicVolume(){
            // Any positive music volume is muted to 0; otherwise music is restored to 0.2 and the
            // marker is hidden.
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
            // Sound is restored to full volume 1 when unmuting.
            if(SaveControll.Soundvol > 0){
                GameObject.Find("GameControll").GetComponent<GameControll>().setSoundVolume(0);
                btn_sound.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            } else {
                GameObject.Find("GameControll").GetComponent<GameControll>().setSoundVolume(1);
                btn_sound.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
