/*
 * Registers itself with a player entering its trigger. buy turns coins into coins / price units of
 * its upgrade, e.g. 450 at 300 gives 1.5, but health gets (int)1.5 = 1.
 */
using UnityEngine;

public class shop : MonoBehaviour {
	public enum upgrades
	{
		shootrate,
		bulletspeed,
		health,
	};
	public upgrades upgrade;
	public float price = 300f;

	void OnTriggerEnter2D(Collider2D otherCollider){
		if (otherCollider.CompareTag("Player")){
			otherCollider.GetComponent<charactercontroller>().setshop(gameObject);
		}
	}

	// At the cap the coins go back to the player.
	public void buy(int coins, GameObject player){
		charactercontroller c = player.GetComponent<charactercontroller>();
		if (upgrade == upgrades.shootrate && c.addshootrate(coins / price)){
			c.addcoin(coins);
		}
		if (upgrade == upgrades.bulletspeed && c.addbulletspeed(coins / price)){
			c.addcoin(coins);
		}
		if (upgrade == upgrades.health){
			c.addhealth((int)(coins / price));
		}
	}
}
