using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour {

private float pulseSpeed = 0;
private float phase = 0;

Vector3 Vec3(float x) {
	return new Vector3(x, x, x);
}

	// Use this for initialization
	void Start () {
		transform.localScale = Vec3(1.5f);
		pulseSpeed = Random.Range(4f, 8f);
		// A random speed and phase per cube keep cubes from pulsing in step.
		phase = Random.Range(0, Mathf.PI * 2);
	}
	
	// Update is called once per frame
	void Update () {
		// get the correct color
		var c = SENBDLGlobal.mainCube.glowColor;
		// Uses the complement of the main cube's glow, then mixes in 10% white so no channel is
		// below 0.1.
		c.r = 1 - c.r;
		c.g = 1 - c.g;
		c.b = 1 - c.b;
		c = Color.Lerp(c, Color.white, 0.1f);
		
		// add the glow effect
		c *= Mathf.Pow(Mathf.Sin(Time.time * pulseSpeed + phase) * 0.49f + 0.51f, 2);
		
		// apply the colors
		GetComponent<Renderer>().material.SetColor ("_EmissionColor", c);
		GetComponent<Light>().color = c;
	}
}
