using UnityEngine;
using UnityEngine.UI;

public class UIpressstart : MonoBehaviour {
	public GameObject mainmenu;
	public Button mainfirstselect;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Enter or Start opens the main menu, focuses its first button, and fades this screen.
		if (Input.GetKeyDown (KeyCode.Return)||Input.GetButtonDown("Start")) {
			mainmenu.SetActive(true);
			mainfirstselect.Select();
			GetComponent<UIshowhide>().hide();
		}
	}
}
