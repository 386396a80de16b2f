/*
 * Start and Update are empty, so this component currently has no behaviour.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
