/*
 * Runs a five-day daily reward panel. checkReward compares the stored last-claim day in
 * PlayerPrefs with today to decide whether a claim is open and which day index, 0 to 4, it is.
 * refresh colours and labels the five reward slots from that result, or shows the chest on the
 * last day. getReward adds caps, plays a sound and saves the day index and date back to
 * PlayerPrefs. setActiveBox opens or closes the panel and calls refresh each time it opens, so the
 * state is evaluated again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour {

    public GameObject title;
    public GameObject rewards;
    public GameObject chest;
    public GameObject button;
    public GameObject btn_back;
    public GameObject btn_carchoose;
    public GameObject btn_endless;

    /// <summary>
    /// Index of the current reward day from 0 to 4, where 4 is the final chest day. It is set by
    /// checkReward.
    /// </summary>
    private int rewardnr;

    private bool getreward;
    /// <summary>
    /// Today's date with its time parts removed, kept by checkReward for getReward to save.
    /// </summary>
    private DateTime newDate;
    private DateTime oldDate;

	// Use this for initialization
	void Start () {

        for(int i = 0; i < rewards.transform.childCount; i++) {
            rewards.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_day") + " " + (i+1).ToString();
        }

        title.transform.GetComponent<Text>().text = Languages.searchElement("gift_title");
        button.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_btn");

        refresh();
	}

    void refresh() {
        getreward = checkReward();

        // refresh uses five children of rewards. The first four have an amount label under child
        // 1, and children 1 and 2 switch between an open state and a claimed marker.
        if (rewardnr != 4) {
            for (int i = 0; i < 5; i++) {
                if (i == rewardnr) {
                    rewards.transform.GetChild(i).GetComponent<Image>().color = new Color32(125, 255, 30, 255);

                    if(i != 4) {
                        // The amount grows with the day, using Maxmaxbottles times rewardnr plus
                        // one. For example, with Maxmaxbottles 10, day index 2 shows 21.
                        rewards.transform.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>().text = (SaveControll.Maxmaxbottles * rewardnr + 1).ToString();
                    }

                } else {
                    rewards.transform.GetChild(i).GetComponent<Image>().color = Color.white;
                    if (i != 4) {
                            rewards.transform.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>().text = "?";
                        }

                    if(rewardnr == 4) {
                        rewards.transform.GetChild(4).GetComponent<Image>().color = new Color32(125, 255, 30, 255);
                    }

                }

                // Days before the current one show their claimed marker in place of the amount.
                if (i < rewardnr) {
                    rewards.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
                    rewards.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                } else {
                    rewards.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
                    rewards.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                }

                // If today's reward is already taken, the current slot is shown as claimed and the
                // next slot is highlighted.
                if (!getreward) {
                    rewards.transform.GetChild(rewardnr).GetChild(2).gameObject.SetActive(true);
                    rewards.transform.GetChild(rewardnr).GetChild(1).gameObject.SetActive(false);
                    rewards.transform.GetChild(rewardnr).GetComponent<Image>().color = Color.white;

                    if (rewardnr != 4) {
                        rewards.transform.GetChild(rewardnr + 1).GetComponent<Image>().color = new Color32(125, 255, 30, 255);
                    }
                    
                }

                rewards.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_day") + " " + (i + 1).ToString();

                rewards.gameObject.SetActive(true);
            }
            chest.gameObject.SetActive(false);
            if (getreward) {
                button.transform.GetComponent<Button>().enabled = true;
                button.transform.GetComponent<Image>().enabled = true;
                button.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_btn");
                rewards.gameObject.SetActive(true);
            }
        } else {
            // On the final day the slots are hidden in favour of the chest, but only while the
            // claim is still open.
            if(getreward) {
                rewards.gameObject.SetActive(false);
                chest.gameObject.SetActive(true);
                button.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_btn_chest");
                button.transform.GetComponent<Button>().enabled = true;
                button.transform.GetComponent<Image>().enabled = true;
                
            } else {
                rewards.gameObject.SetActive(true);
                chest.gameObject.SetActive(false);
            }
        }

        // With no claim open, the button is disabled, its image is hidden and it shows the
        // come-back-tomorrow text.
        if (!getreward) {
            button.transform.GetComponent<Button>().enabled = false;
            button.transform.GetComponent<Image>().enabled = false;
            button.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_btn_tomorrow");
        }
        
    }

    //Get the reward and saves it, if the button is pressed
    public void getReward() {
        if (getreward) {
            GameObject sound = (GameObject)Resources.Load("Prefabs/Extras/Sound");
            sound = Instantiate(sound, gameObject.transform.position, sound.transform.rotation, GameObject.Find("GameControll").transform);

            sound.GetComponent<SoundClip>().setAudioClip("reward");

            // This credits the same amount that refresh displayed for this day.
            SaveControll.Caps += SaveControll.Maxmaxbottles * rewardnr + 1;
            getreward = false;
            button.transform.GetComponent<Button>().enabled = false;
            button.transform.GetComponent<Image>().enabled = false;
            button.transform.GetChild(0).GetComponent<Text>().text = Languages.searchElement("gift_btn_tomorrow");
            rewards.transform.GetChild(rewardnr).GetChild(1).gameObject.SetActive(false);
            rewards.transform.GetChild(rewardnr).GetChild(2).gameObject.SetActive(true);
            rewards.transform.GetChild(rewardnr).GetComponent<Image>().color = Color.white;
            if(rewardnr != 4) {
                rewards.transform.GetChild(rewardnr + 1).GetComponent<Image>().color = new Color32(125, 255, 30, 255);
            }
            

            // On day index 4 the chest is told to open.
            if (rewardnr == 4) {
                chest.GetComponent<RewardChest>().open = true;
            }

            // The first claim saves the current time. Later claims save newDate, which checkReward
            // has already stripped of its hour, minute and second. Both are stored as
            // culture-formatted strings that checkReward reads back with Convert.ToDateTime.
            if (PlayerPrefs.GetString("PLAY_DAY") == string.Empty) {
                oldDate = System.DateTime.Now;
                PlayerPrefs.SetInt("REWARD_DAY", rewardnr);
                PlayerPrefs.SetString("PLAY_DAY", Convert.ToString(oldDate));
            } else {
                string newtime = Convert.ToString(newDate);
                PlayerPrefs.SetString("PLAY_DAY", newtime);
                PlayerPrefs.SetInt("REWARD_DAY", rewardnr);
            }
        }
        
    }

    //Calculates if the player can get the reward and set to which number of reward he has to get
    //Its dependant to how many days he played.
    public bool checkReward() {
        // With no saved date the player has never claimed, so day 0 is open.
        if (PlayerPrefs.GetString("PLAY_DAY") != string.Empty) {
            string timestamp = PlayerPrefs.GetString("PLAY_DAY");
            oldDate = Convert.ToDateTime(timestamp);
        } else {
            rewardnr = 0;
            return true;
        }

        // Removes hour, minute and second from both times, so the subtraction compares the days
        // they fall on rather than clock times.
        oldDate = oldDate.AddMinutes(-oldDate.Minute);
        oldDate = oldDate.AddHours(-oldDate.Hour);
        oldDate = oldDate.AddSeconds(-oldDate.Second);

        newDate = System.DateTime.Now;
        newDate = newDate.AddMinutes(-newDate.Minute);
        newDate = newDate.AddHours(-newDate.Hour);
        newDate = newDate.AddSeconds(-newDate.Second);

        TimeSpan ts = newDate.Subtract(oldDate);

        rewardnr = PlayerPrefs.GetInt("REWARD_DAY");
        // A gap of exactly one day moves to the next reward day, staying at 4 once there. A longer
        // gap resets the cycle to day 0. A gap of zero or less means today's reward was taken, so
        // it returns false. For example, REWARD_DAY 2 claimed yesterday gives day 3.
        if (ts.Days >= 1) {
            if (ts.Days > 1) {
                rewardnr = 0;
            }

            if (ts.Days == 1) {
                if(rewardnr != 4) {
                    rewardnr++;
                }
            }
            return true;
        }
        return false;
    }

    //Activate/Deactivate the Box
    public void setActiveBox(bool val) {
        // Child 1 is the reward box and child 0 is hidden while the box is open. Menu scrolling is
        // turned off for as long as the box is shown.
        transform.GetChild(1).gameObject.SetActive(val);
        GameControll.scrolling = !val;
        if (val) {
            refresh();
        }
        btn_back.gameObject.SetActive(!val);
        btn_carchoose.gameObject.SetActive(!val);
        transform.GetChild(0).gameObject.SetActive(!val);
        btn_endless.gameObject.SetActive(!val);
    }
}
