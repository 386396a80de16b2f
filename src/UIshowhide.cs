/*
 * Sets a panel's Animator "show" flag and, once hidetime passes after hide, deactivates the panel
 * unless isblack is set.
 */
using UnityEngine;

public class UIshowhide : MonoBehaviour {
	public float hidetime = 0.3f;
	private float hidetimer = 0f;
	private bool hiding = false;
	public bool isblack = false;

	// Use this for initialization
	void Start () {
		if (isblack) {
			// A black panel starts hidden but stays active.
			hide();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (hiding) {
			hidetimer += Time.deltaTime;
		}
		if (hidetimer >= hidetime) {
			hiding = false;
			hidetimer = 0f;
			if (!isblack){
				gameObject.SetActive(false);
			}
		}
	}

	public void show(){
		hiding = false;
		// Resetting the timer cancels a pending deactivation.
		hidetimer = 0f;
		GetComponent<Animator>().SetBool("show", true);
	}

	public void hide(){
		hiding = true;
		GetComponent<Animator>().SetBool("show", false);
	}
}
