using UnityEngine;

public class PlayClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            // Name must exactly match a scene added to the build settings.
            Application.LoadLevel("Car Selection Scene");
        }
	}
}
