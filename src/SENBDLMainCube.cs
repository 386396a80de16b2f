using UnityEngine;

public class SENBDLMainCube : MonoBehaviour {
	public Color glowColor;

	// The orbiting cubes read the glow through SENBDLGlobal.
	void Awake () {
		SENBDLGlobal.mainCube = this;
	}
}
