/*
 * When a Player-tagged collider enters this trigger, it deals damage through
 * charactercontroller.hurt, passing direction 1 if the player is to the right and -1 otherwise.
 */
using UnityEngine;

public class bodyhurtplayer : MonoBehaviour {

	public int damage = 10;
	public bool canavoid=true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.CompareTag ("Player")) {
			if (collider.transform.position.x > transform.position.x) {
				collider.GetComponent<charactercontroller>().hurt(damage,1,canavoid);
			} 
			else {
				collider.GetComponent<charactercontroller>().hurt(damage,-1,canavoid);
			}
				
		}
	}
}
