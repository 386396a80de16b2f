using UnityEngine;

public class ShakeCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void scamera(){
		shakeCamerai ();
	}

	public static void shakeCamerai(){

	}
}
