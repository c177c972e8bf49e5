using UnityEngine;

public class CharacterCollider : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Debug.Log ("MY NAME IS SLIM SHADY");
	}

	void OnTriggerEnter(Collider other) {
		// Tag match is exact and case-sensitive; other colliders entering do nothing.
		if (other.collider.tag.Equals("Boats")) {
			print ("MY NAME IS SLIM SHADY");
			Debug.Log ("MY NAME IS SLIM SHADY");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
