using UnityEngine;

/// <summary>
/// Empty component; holds no sound logic.
/// </summary>
public class charactersound : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}		
}
