/*
 * Moves this object each physics step toward a point offset from the target character, keeping its
 * own z. The horizontal offset's sign eases toward the target's facing direction, and position
 * then eases toward that point through two chained lerps.
 */
using UnityEngine;

public class Follower : MonoBehaviour {
	public charactercontroller target;
	Rigidbody2D r2d;
	Transform targettrans;
	Vector3 fftarget;
	Vector3 vtarget;
	Vector2 movedirection;
	int direction;
	Quaternion frotation, brotation;
   	public float xoffset, yoffset, zoffset, rlspeed, followspeed;
	Vector3 realtarget;
	Vector3 midtarget;
	/// <summary>
	/// Starts at 1, so the offset begins on the positive x side.
	/// </summary>
	float rllerp = 1f;
	
	// Use this for initialization
	void Start () {
		r2d = GetComponent<Rigidbody2D>();
		targettrans = target.gettransform();
		direction = target.getdirection();
		// Sets z once here; every later step reuses the current z.
		transform.position = target.transform.position + new Vector3(0, 0, -zoffset);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		targettrans = target.gettransform();
		direction = target.getdirection();
		
		if (direction == 1){
			direction = 1;
			// A direction other than 1 or -1 leaves rllerp where it is.
			rllerp = Mathf.Lerp(rllerp, 1, rlspeed * Time.deltaTime);
		}
		if (direction == -1){
			direction = -1;
			rllerp = Mathf.Lerp(rllerp, -1, rlspeed * Time.deltaTime);
		}
		realtarget = new Vector3(targettrans.position.x + rllerp * xoffset, targettrans.position.y + yoffset, transform.position.z);
		movedirection = new Vector2(realtarget.x - transform.position.x, realtarget.y - transform.position.y);
		
		midtarget = Vector3.Lerp(transform.position, realtarget, followspeed * Time.deltaTime);
		// Chaining the lerps moves t² of the gap, where t is followspeed times deltaTime; t = 0.1
		// closes 0.01 of the distance per step.
		transform.position = Vector3.Lerp(transform.position, midtarget, followspeed * Time.deltaTime);
	}
}
