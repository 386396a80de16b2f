/*
 * Stores the level count and a lock flag for each level in player preferences. Each frame, it then
 * sets every level button's interactable state from its flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class unlocklevels : MonoBehaviour {
	public GameObject[] levels;
	private int levelamount;
	private int locktemp;

	// Use this for initialization
	void Start () {
		levelamount = levels.Length;
		PlayerPrefs.SetInt ("levelamount", levelamount);
        // Keys are 1-based, so button 0 reads "levellock1". The first run locks every level except
        // level 1.
        if (!PlayerPrefs.HasKey("levellock1")) {
			for (int i = 0; i < levelamount; i++){
				PlayerPrefs.SetInt("levellock"+(i+1).ToString(), 0);
			}
			PlayerPrefs.SetInt ("levellock1", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < levelamount; i++) {
			locktemp = PlayerPrefs.GetInt ("levellock"+(i+1).ToString());
			// Only 0 locks a level; any other stored value unlocks it.
			if (locktemp == 0) {
				levels[i].GetComponent<Button>().interactable = false;
			}else{
				levels[i].GetComponent<Button>().interactable = true;
			}
		}
	}
}
