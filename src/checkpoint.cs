using UnityEngine;

/// <summary>
/// Trigger that moves the player's respawn point to the assigned transform and turns on its light.
/// </summary>
public class checkpoint : MonoBehaviour {
	public Transform respawnposition;
	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
	/// <summary>
	/// The colliding object must carry charactercontroller whenever it is tagged Player.
	/// </summary>
	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		
		if(otherCollider.CompareTag("Player"))
		{
			lightcube.SetActive(true);
			otherCollider.GetComponent<charactercontroller>().setrespawnposition(respawnposition.position);
		}
	}
	public GameObject lightcube;
}
