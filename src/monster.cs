/*
 * A walking enemy. Once it has a target, each frame it sets its x velocity to speed toward the
 * target's x and keeps its vertical velocity. A hit subtracts health, retargets it to the
 * attacker, stuns it for the hit time, knocks it back by direction times knockback and spawns a
 * hit particle. At zero health it pays its coins to that attacker and is destroyed.
 */
using UnityEngine;

public class monster : MonoBehaviour {
	public int health = 50;
	public int coin = 100;
	public float speed = 2f;
	public float knockback = 3f;
	public GameObject hitpartical;
	GameObject target;
	Rigidbody2D r2d;
	float stuntimer;
	bool dead;

	// Use this for initialization
	void Start () {
		r2d = GetComponent<Rigidbody2D>();
	}
	
	// Walks toward its target unless stunned.
	void Update () {
		if (stuntimer > 0){
			stuntimer -= Time.deltaTime;
		}
		else if (target != null){
			if (target.transform.position.x > transform.position.x){
				r2d.velocity = new Vector2(speed, r2d.velocity.y);
			}else{
				r2d.velocity = new Vector2(-speed, r2d.velocity.y);
			}
		}
	}

	public void lockplayer(GameObject player){
		target = player;
	}

	public void hurt(int damage, int direction, GameObject player, float hittime, bool melee){
		hurt(damage, direction, player, hittime, melee, transform.position, transform.rotation);
	}

	// The player who kills it gets its coins once.
	public void hurt(int damage, int direction, GameObject player, float hittime, bool melee, Vector3 position, Quaternion rotation){
		// dead blocks hits that land after the kill but before Destroy takes effect at the end of
		// the frame, so coins are paid once.
		if (dead){
			return;
		}
		health -= damage;
		target = player;
		stuntimer = hittime;
		r2d.velocity = new Vector2(direction * knockback, r2d.velocity.y);
		Instantiate(hitpartical, position, rotation);
		if (health <= 0){
			dead = true;
			player.GetComponent<charactercontroller>().addcoin(coin);
			Destroy(gameObject);
		}
	}
}
