using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIbackout : MonoBehaviour {
	public List<GameObject> outlayer;
	private bool inthislayer = false;
	public Button outfirstselect;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Cancel reopens every outlayer panel, focuses outfirstselect, and fades this panel out.
		// Each outlayer object needs UIshowhide.
		if (Input.GetButtonDown ("Cancel")) {
			foreach (GameObject g in outlayer){
				g.SetActive(true);
				g.GetComponent<UIshowhide>().show();
			}
			outfirstselect.Select();
			GetComponent<UIshowhide>().hide();
		}
	}
}
