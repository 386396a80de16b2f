using UnityEngine;

public class bossdoor : MonoBehaviour {
	public GameObject boss;
	public GameObject doorpartical;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed boss compares equal to null; the door then removes itself and spawns
		// particles.
		if(boss == null){
			Destroy(gameObject);
			Instantiate(doorpartical, transform.position, transform.rotation);
		}
	}
}
