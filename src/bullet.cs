/*
 * Projectile that expires after life seconds and damages each "Enermy" it touches, losing
 * damagelost per hit. Solid colliders other than players or bullets spawn GroundPartical and
 * destroy it.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	public int damage;
	public float life=1;
	public int damagelost;
	private GameObject player;
	public GameObject partical;
	public int direction;
	public float hittime;
	public GameObject GroundPartical;
	float lifetimer;

	void Update () {
		lifetimer += Time.deltaTime;
		if (lifetimer > life) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Until this is called, direction is 0 and player is null; both are passed to monster.hurt.
	/// </summary>
	public void initialize(int dir,GameObject playert){
		direction = dir;
		player = playert;
	}

	void OnTriggerEnter2D(Collider2D otherCollider){
		if (otherCollider.CompareTag ("Enermy")) {
			otherCollider.GetComponent<monster>().hurt(damage,direction,player,hittime,false ,transform.position,transform.rotation);
			// With damage 10 and damagelost 4, hits deal 10, 6 and 2, and then the bullet is
			// destroyed.
			damage -= damagelost;
		}else if(otherCollider.tag!="Player"&&otherCollider.tag!="Bullet"&&!otherCollider.isTrigger){
			Instantiate(GroundPartical,transform.position,transform.rotation);
			Destroy (gameObject);
		}

		if (damage <= 0) {
			Destroy (gameObject);
		}
	}
}
