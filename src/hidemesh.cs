using UnityEngine;

public class hidemesh : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the MeshRenderer so the object remains but is not drawn.
		Destroy(GetComponent<MeshRenderer>());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
