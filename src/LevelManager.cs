/*
 * Sets up a level for one to four local players and runs the fade-then-load scene changes. Start
 * reads each player's control option and the player count from PlayerPrefs, or uses fixed values.
 * It then records this level as last played and unlocked, and spawns one character and one camera
 * rig per player at matching start places. Each character is given its camera and this manager,
 * and the screen is split between the cameras. The load methods set a load type and show the black
 * canvas, and Update loads the chosen scene two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	public int levelnumber;
	GameObject UIblack;
	public GameObject Characterpfb;
	GameObject[] characterins =new GameObject[4];
	public GameObject Camerapfb;
	public GameObject BackgroundCamera;
	public GameObject CanvasBlack;
	float loadtimer;
	bool loading;
	/// <summary>
	/// Chooses the scene Update loads: 0 reloads this level, 1 goes to the next level (or the main
	/// menu after the last one), and 2 goes to the main menu.
	/// </summary>
	int loadtype;
	public List<Transform> startplace;
	GameObject[] cameraarmins=new GameObject [4];
	GameObject[] camerains=new GameObject [4];
	charactercontroller[] cctrl = new charactercontroller[4];
	Follower[] follower=new Follower[4];
	/// <summary>
	/// Control option for each player, copied into charactercontroller.keyorjoy; index i belongs to
	/// player i+1.
	/// </summary>
	int[] op = new int[4];


	public Text cointext;
	public Text lifetext;
	public GameObject[] healthp;
	int maxhealth;

	public bool getfrompref = true;
	public int PlayerNumber = 1;

	// Use this for initialization
	void Start () {
		// One health icon per unit of health, so the icon count sets the highest health that can
		// be shown.
		maxhealth = healthp.Length;

		UIblack = transform.FindChild ("Canvas_Black").gameObject;
		PlayerPrefs.SetInt ("lasttimelevel",levelnumber);
		PlayerPrefs.SetInt ("levellock" + levelnumber.ToString(),1);

		Camerapfb.SetActive (false);

		if (getfrompref) {
			op [0] = PlayerPrefs.GetInt ("op1");
			op [1] = PlayerPrefs.GetInt ("op2");
			op [2] = PlayerPrefs.GetInt ("op3");
			op [3] = PlayerPrefs.GetInt ("op4");
			// PlayerNumber has to stay between 1 and 4 here. The per-player arrays hold four
			// entries, and startplace needs one entry per player.
			PlayerNumber = PlayerPrefs.GetInt ("PlayerNumber");
		}
		if (!getfrompref) {
			op [0] = 5;
			op [1] = 1;
			op [2] = 3;
			op [3] = 4;
		}

		// A single player always gets option 0, whatever was stored for op1.
		if (PlayerNumber == 1) {
			op [0] = 0;
		}

		for (int i = 0; i < PlayerNumber; i++) {
			characterins [i] = (GameObject)Instantiate (Characterpfb, startplace [i].position, startplace [i].rotation);
			cctrl [i] = characterins [i].GetComponent<charactercontroller> ();
			cctrl [i].player = i+1;
			cctrl [i].keyorjoy = op[i];


			cameraarmins [i] = (GameObject)Instantiate (Camerapfb, startplace [i].position, startplace [i].rotation);
			cameraarmins [i].SetActive (true);
			// Offsets are changed on each camera copy, never on the shared prefab.
			if (PlayerNumber > 1) {
				cameraarmins [i].GetComponent<Follower>().zoffset -= 4f;
				cameraarmins [i].GetComponent<Follower>().yoffset -= 0.6f;
			}
			camerains [i] = cameraarmins [i].transform.FindChild ("Camera").gameObject;
			// Gives the camera the prefab camera's rotation instead of the one it inherited by
			// being spawned at the start place's rotation.
			camerains [i].transform.rotation = Camerapfb.transform.FindChild ("Camera").rotation;

			cameraarmins [i].GetComponent<Follower> ().target = cctrl [i];
			cctrl [i].setcamera (camerains[i].gameObject);
			cctrl [i].setlevelmanager (this);
		}
		// Viewport rects are x, y, width, height in screen fractions. Two players get side-by-side
		// halves spanning heights 0.25 to 0.75. Three players fill every quadrant except bottom
		// right, and four fill all quadrants.
		if (PlayerNumber == 1) {
			camerains [0].GetComponent<Camera> ().rect = new Rect (0f, 0f, 1f, 1f);
		}
		if (PlayerNumber == 2) {
			camerains [0].GetComponent<Camera> ().rect = new Rect (0f, 0.25f, 0.5f, 0.5f);
			camerains [1].GetComponent<Camera> ().rect = new Rect (0.5f, 0.25f, 0.5f, 0.5f);
		} 
		if (PlayerNumber == 3) {
			camerains [0].GetComponent<Camera> ().rect = new Rect (0f, 0.5f, 0.5f, 0.5f);
			camerains [1].GetComponent<Camera> ().rect = new Rect (0.5f, 0.5f, 0.5f, 0.5f);
			camerains [2].GetComponent<Camera> ().rect = new Rect (0f, 0f, 0.5f, 0.5f);
		} 
		if (PlayerNumber == 4) {
			camerains [0].GetComponent<Camera> ().rect = new Rect (0f, 0.5f, 0.5f, 0.5f);
			camerains [1].GetComponent<Camera> ().rect = new Rect (0.5f, 0.5f, 0.5f, 0.5f);
			camerains [2].GetComponent<Camera> ().rect = new Rect (0f, 0f, 0.5f, 0.5f);
			camerains [3].GetComponent<Camera> ().rect = new Rect (0.5f, 0f, 0.5f, 0.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Holding 1 with 0 mutes this object's audio; holding 1 with 9 restores full volume.
		if (Input.GetKey (KeyCode.Alpha1) && Input.GetKey (KeyCode.Alpha0)) GetComponent<AudioSource>().volume=0f;
		if (Input.GetKey (KeyCode.Alpha1) && Input.GetKey (KeyCode.Alpha9)) GetComponent<AudioSource>().volume=1f;
		if (loading) loadtimer += Time.deltaTime;
		// The timer only runs after a load method sets loading, which gives the black canvas two
		// seconds to show before the scene changes.
		if (loadtimer >= 2f) {
			if (loadtype == 1) {
				// With levelnumber 3 and levelamount 5, this loads "level4"; with levelnumber 5,
				// it loads the main menu.
				if (levelnumber < PlayerPrefs.GetInt ("levelamount")) {
					PlayerPrefs.SetInt ("levellock" + levelnumber.ToString(),1);
					Application.LoadLevel ("level" + (levelnumber + 1).ToString ());
				} else {
					Application.LoadLevel ("mainmenu");
				}

			} else if (loadtype == 2) {
				Application.LoadLevel ("mainmenu");
			} else if (loadtype == 0) {
				Application.LoadLevel ("level" + levelnumber.ToString ());
			}

		}
	}

	public void changecointext(string i){
		cointext.text = i;
	}

	public void changehealthtext(int health){
		// With 5 icons and health 3, icons 0 to 2 are shown and icons 3 and 4 are hidden; health
		// of 0 or less hides them all.
		for (int i = 0; i < maxhealth; i++) {
			if (i + 1 <= health) {
				healthp [i].SetActive (true);
			} else {
				healthp [i].SetActive (false);
			}
		}
	}

	public void changelifetext(string i){
		lifetext.text = i;
	}

	public void loadnextlevel(){
		loading = true;
		loadtype = 1;
		UIblack.GetComponent<UIshowhide> ().show ();
	}

	public void returntomainmenu(){
		loading = true;
		loadtype = 2;
		UIblack.GetComponent<UIshowhide> ().show ();
	}

	public void restartlevel(){
		// Time scale carries over between scene loads, so a restart resets it to 1 and sets the
		// physics step to match.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		loading = true;
		loadtype = 0;
		UIblack.GetComponent<UIshowhide> ().show ();
	}



	public void setcancontrol(bool b){
		// Only the first PlayerNumber controllers were created in Start.
		for (int i = 0; i < PlayerNumber; i++) {
			cctrl [i].setcancontrol (b);
		}
	}

	/// <summary>
	/// CanvasBlack is a separate canvas from the child UIblack used by the load methods.
	/// </summary>
	public void setblack(bool black){
		if (black) {
			CanvasBlack.GetComponent<UIshowhide> ().show ();
		} else {
			CanvasBlack.GetComponent<UIshowhide> ().hide ();
		}
	}
		
}
