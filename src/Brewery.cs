using UnityEngine;
//This script activetes the bottles when passing from one world to another in hub
public class Brewery : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	private void OnTriggerEnter2D(Collider2D collision){
		if(collision.transform.tag == "Player"){
			// Cratesize picks the crate child by index.
			GameObject crate = collision.transform.GetComponent<CarSkin>().crates.transform.GetChild(SaveControll.Cratesize).gameObject;
			if(crate.transform.childCount > 0){
				// Maxbottles must not exceed that crate's child count.
				for(int i=0;i<SaveControll.Maxbottles;i++){
					crate.transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
	}
}
