using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest counter is read from the save, and the current quest plus the next two are set.
/// </summary>
public class Quests : MonoBehaviour {

	private int currquest;

	private GameObject quest1;
	private GameObject quest2;
	private GameObject quest3;

	private Text questtext;
	public GameObject quests;

	// Use this for initialization
	void Start () {
		currquest = SaveControll.Quest;

		setQuest(currquest);
		setQuest(currquest+1);
		setQuest(currquest+2);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void setQuest(int quest){
		// The current quest takes the first of the three slots, the next two follow it.
		questtext = quests.transform.GetChild(quest - currquest).GetComponent<Text>();
		questtext.text = Languages.searchElement("quest" + quest);
	}
}
