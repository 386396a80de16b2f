using UnityEngine;

public class monstereye : MonoBehaviour {
	public monster themonster;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only objects tagged Player make the monster lock onto them.
	/// </summary>
	void OnTriggerEnter2D (Collider2D otherCollider) {
		if (otherCollider.CompareTag("Player")){
			themonster.lockplayer(otherCollider.gameObject);
		}
	}
}
