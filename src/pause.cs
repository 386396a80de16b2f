/*
 * Escape or the Start button flips paused. Each flip stops or restarts time, switches control
 * through the LevelManager on the same object, and shows or hides the pause panel. The sound calls
 * start an ease of the low-pass cutoff that Update steps.
 */
using UnityEngine;

public class pause : MonoBehaviour {
	public GameObject pausepanel;
	public GameObject gameoverpanel;
	public float lowcutoff = 1000f;
	public float opencutoff = 22000f;
	LevelManager manager;
	AudioLowPassFilter lowpass;
	bool paused;
	float fromcutoff;
	float tocutoff;
	float easetime;
	float easetimer;

	// Use this for initialization
	void Start () {
		manager = GetComponent<LevelManager>();
		lowpass = GetComponent<AudioLowPassFilter>();
	}
	
	// Update is called once per frame
	void Update () {
		if (easetimer < easetime){
			easetimer += Time.deltaTime;
			// E.g. soundlowpass(0.5) from 22000 gives Lerp(22000, 1000, 0.5) = 11500 after 0.25 s.
			// deltaTime is 0 while paused, so the ease freezes during a pause.
			lowpass.cutoffFrequency = Mathf.Lerp(fromcutoff, tocutoff, easetimer / easetime);
		}
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Start")){
			paused = !paused;
			manager.setcancontrol(!paused);
			if (paused){
				Time.timeScale = 0;
				pausepanel.SetActive(true);
				pausepanel.GetComponent<UIshowhide>().show();
			}else{
				Time.timeScale = 1;
				pausepanel.GetComponent<UIshowhide>().hide();
			}
		}
	}

	public void gameover(){
		gameoverpanel.SetActive(true);
		gameoverpanel.GetComponent<UIshowhide>().show();
		manager.setcancontrol(false);
	}

	public void soundlowpass(float time){
		ease(lowcutoff, time);
	}

	public void sounddefult(float time){
		ease(opencutoff, time);
	}

	void ease(float cutoff, float time){
		fromcutoff = lowpass.cutoffFrequency;
		tocutoff = cutoff;
		easetime = time;
		easetimer = 0f;
	}
}
