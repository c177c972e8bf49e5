using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	
	private bool isCollided;
	private bool isCollideEnter;
	private bool isColliderTouching;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Sets isCollideEnter when one of this object's own colliders tagged "Collider" touches
	/// something.
	/// </summary>
	void OnCollisionEnter(Collision collision){
	
	
		for (int i = 0; i < collision.contacts.Length; i++) {
			ContactPoint contact = collision.contacts [i];
			Debug.Log(contact.thisCollider.name+"     "+contact.thisCollider.tag+"     "+contact.otherCollider.name+"    "+contact.otherCollider.tag);
			if (contact.thisCollider.tag == "Collider") {
				isCollideEnter = true;
				break;
			}
		}
	}
	
	void OnCollisionExit (Collision collision){
		isCollideEnter = false;
		Debug.Log("Exit Stay");
	}
	
	void OnCollisionStay(Collision collision){
		// The loop stops once the game is over, so after that the flag stays at its last value.
		// With no contacts, isColliderTouching keeps its previous value.
		for (int i = 0; i < collision.contacts.Length && GamePlayScript.isGameOver == false; i++) {
			ContactPoint contact = collision.contacts [i];
			if (contact.thisCollider.tag == "Collider") {
				isColliderTouching = true;
				break;
			}
			isColliderTouching = false;														
		}
		if (isColliderTouching == true && isCollided==false) {
			isCollided = true;
		} else if (isColliderTouching == false) {
			isCollided = false;
		}
	}
}
