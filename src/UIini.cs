using UnityEngine;
using System.Collections.Generic;

public class UIini : MonoBehaviour {
	public List<GameObject> hide;

	// Use this for initialization
	void Start () {
		Cursor.visible = false;
		// Listed panels start hidden with "show" cleared, so they fade in when reactivated.
		foreach (GameObject g in hide){
			g.GetComponent<Animator>().SetBool("show", false);
			g.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Holding Z and M together wipes all saved progress.
        if (Input.GetKey(KeyCode.Z) && Input.GetKey(KeyCode.M)) {
            PlayerPrefs.DeleteAll();
        }
	}
}
