/*
 * Orbits the camera around the origin about a random axis chosen at start, while always facing the
 * origin.
 */
using UnityEngine;

public class SENBDLCameraAnimation : MonoBehaviour {

	Vector3 randomRotation = new Vector3();
	Vector3 randomModRotation = new Vector3();
	
	// Use this for initialization
	void Start () {
		randomRotation = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		randomRotation = Vector3.Normalize(randomRotation);
		randomModRotation = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		randomModRotation = Vector3.Normalize(randomModRotation);
	}
	
	// Update is called once per frame
	void Update () {
		// The radius cycles over 30 seconds: 50 at t=0, when the cosine term is 1, and 15 at t=15,
		// when it is 0.
		float radius = 15f + Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15f) * 0.5f + 0.5f, 3) * 35;
		// Each Euler component grows by 25 degrees per second times its normalized axis component.
		transform.position = Quaternion.Euler(randomRotation * Time.time * 25) * (Vector3.up * radius);
		transform.LookAt(Vector3.zero);
	}
}
