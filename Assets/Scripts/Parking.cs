/*
 * Counts down 10 s while a collider tagged "whatever" stays inside this trigger. Leaving resets
 * the countdown to 10 s. At zero it sets the static Isparked and sends SetGameOverWithCrash with 1
 * to the GamePlay-tagged object.
 */
using UnityEngine;

public class Parking : MonoBehaviour {

    bool StartDetection;
    public static bool Isparked = false;
    float Totaltime = 10f;

	// Use this for initialization
	void Start () {
        Isparked = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (StartDetection)
        {
            if (Totaltime > 0)
            {
                Totaltime -= Time.deltaTime;
            }
            else
            {
                Isparked = true;
                GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
                StartDetection = false;
            }
        }
	}
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "whatever")
        {
            StartDetection = true;
        }
    }
    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "whatever")
        {
            StartDetection = false;
            Totaltime = 10f;
        }
    }
}
