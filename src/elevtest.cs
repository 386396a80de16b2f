using UnityEngine;

public class elevtest : MonoBehaviour {
	Rigidbody2D r2d;

	// Use this for initialization
	void Start () {
		// Looks up the Rigidbody2D once at start; Update does nothing.
		r2d = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
