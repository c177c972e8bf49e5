/*
 * After a 3.5-second delay from Start, sets a walk flag and starts a second coroutine that just
 * waits 2.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class CharacterMovement : MonoBehaviour {
	bool checkforwalk;
	public GameObject CP;

	void Start () {
		StartCoroutine (dialog ());

	}

	void Walk(){
		checkforwalk = true;
		StartCoroutine (remove ());
	}

	/// <summary>
	/// Runs once per object, since only Start launches it.
	/// </summary>
	IEnumerator dialog(){
		yield return new WaitForSeconds (3.5f);
		Walk ();
		yield return null;
	}


	IEnumerator remove(){
		yield return new WaitForSeconds (2.7f);
	}
	// Update is called once per frame
	void Update () {


	
	}
}
