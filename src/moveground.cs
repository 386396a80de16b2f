using UnityEngine;

public class moveground : MonoBehaviour {
	public Vector2 velocity;
	public float turntime = 2f;
	Rigidbody2D r2d;
	float timer;

	// Use this for initialization
	void Start () {
		r2d = GetComponent<Rigidbody2D>();
		r2d.velocity = velocity;
	}
	
	// Turns back every turntime seconds.
	void FixedUpdate () {
		timer += Time.deltaTime;
		if (timer >= turntime){
			timer = 0f;
			r2d.velocity = -r2d.velocity;
		}
	}

	public Vector2 getvelocity(){
		return r2d.velocity;
	}
}
