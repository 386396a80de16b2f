using UnityEngine;

public class finish : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	
	// Update is called once per frame
	void Update () {
	
	}
	public LevelManager manageri;
	/// <summary>
	/// Any collider tagged Player entering this trigger loads the next level.
	/// </summary>
	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		if(otherCollider.tag == "Player")
		{
			manageri.loadnextlevel();			
		}
	}
}
