/*
 * Short-lived trigger that damages objects tagged Enermy when they overlap it, and destroys itself
 * after life seconds.
 */
using UnityEngine;

public class hitbox : MonoBehaviour {
	public int damage = 10;
	float timer;
	public float life = 0.1f;//hitbox生存时间
	public int direction = 1;
	public float hittime;
	GameObject player;
	
	
	void Start () {
		timer = 0;
	}
	
	void Update () {
		timer += Time.deltaTime;
		if (timer >= life){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D otherCollider){
		if (otherCollider.CompareTag("Enermy")){
			// Uses the direction and player set by initialize, so initialize should run before the
			// first overlap.
			otherCollider.GetComponent<monster>().hurt(damage, direction, player, hittime, true);
		}
		
	}
	
	public void initialize(int dir, GameObject playert){
		direction = dir;
		player = playert;
	}
}
