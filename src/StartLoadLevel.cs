/*
 * Loads a scene by name after a delay, or at once from a level number kept in player preferences.
 */
using UnityEngine;

public class StartLoadLevel : MonoBehaviour {
    bool loading = false;
	float timer;
	string levelname;
	public float delay = 3f;
	int lasttimelevel = 1;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (loading) {
			timer += Time.deltaTime;
		}
		// The timer only advances while loading, so with delay 3 the load comes about 3 seconds
		// after loadlevelbyname.
		if (timer >= delay){
			Application.LoadLevel(levelname);
		}
	}
	
	public void loadlevelbyname(string s){
		levelname = s;
		loading = true;
	}
	
	public void loadlevelbypref(){
		if (PlayerPrefs.HasKey ("lasttimelevel")) {
            // A stored value of 4 loads "level4".
            Application.LoadLevel ("level"+PlayerPrefs.GetInt("lasttimelevel").ToString());
		}else{
			PlayerPrefs.SetInt("lasttimelevel", 1);
			Application.LoadLevel("level1");
		}
	}
}
