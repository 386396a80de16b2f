/*
 * Player dust effects: sets the wall dust's emission rate directly, and spawns jump or death
 * particle copies at the player's position.
 */
using UnityEngine;

public class spawnpartical : MonoBehaviour {
	public ParticleSystem wallpartical;
	public GameObject jumppartical;
	public GameObject deadpartical;

	public void spawnwall(float rate){
		wallpartical.emissionRate = rate;
	}

	public void spawnjump(){
		Instantiate(jumppartical, transform.position, transform.rotation);
	}

	public void spawndeadpartical(){
		Instantiate(deadpartical, transform.position, transform.rotation);
	}
}
