/*
 * Runs a timed stop at a parking spot and advances the passenger sequence when the timer
 * completes. Each unpaused frame, Update casts a ray up to 20 units along the object's local down
 * direction. It enables startDetection only while that ray hits a collider named "Parking" and
 * GamePlayScript's PassengerGet is set. Meanwhile OnGUI shrinks a progress bar on every GUI call.
 * When the bar empties, it clears PassengerGet, sets PassengerDrop, and moves the PlayerPrefs
 * "ParkingLocation1" counter from 1 through 8 and back to 1, swapping which passenger and
 * destination objects are active.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
	public bool startDetection;
	public float start;
	private Texture2D loading1;
	private Texture2D loading2;
	private Rect barRect;
	RaycastHit hit;
	public bool PassengerGet;
	public bool PassengerDrop;
	/// <summary>
	/// Static, so any script can read it. It turns true on a parking hit and false only on a miss
	/// where no collider is recorded in hit.
	/// </summary>
	public static bool achieve=false;
	private int layerMask = 1 << 3;
	public Transform arrow; 
	// Use this for initialization
	void Start () {
		PassengerGet = GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet;
		PassengerDrop = GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop;
		PlayerPrefs.SetInt("ParkingLocation1", 1);
		arrow=transform.FindChild("arrow_new");
		startDetection = false;
		start = Time.time;
		loading1 = (Texture2D)Resources.Load("GamePlay/loading1" , typeof(Texture2D));
		loading2 = (Texture2D)Resources.Load("GamePlay/loading2" , typeof(Texture2D));
		// Full-width bar centred horizontally; Update restores this width whenever the car leaves
		// the spot, and OnGUI draws the background frame at these same bounds.
		barRect = new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20));
	}
	
	// Update is called once per frame
	void Update () {
		if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused){
			Vector3 up = transform.TransformDirection (Vector3.up);
			// Cleared before the cast so detection is true only on frames whose ray actually hits
			// parking; one missed frame stops the bar.
			startDetection = false;
			if(Physics.Raycast (transform.position, -up, out hit,20)){
				// Needs PassengerGet still true on the live GamePlayScript, which OnGUI clears on
				// completion, so the bar cannot run again at the same spot until the game sets it
				// again.
				if(hit.collider.name == "Parking" && !GamePlayScript.isCrashed && GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet){
					print(GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet);
					Debug.DrawLine(transform.position, hit.point);
					startDetection = true;
					achieve=true;
				} else
				{
					// Hitting anything other than parking restarts progress: the bar goes back to
					// full width, so the countdown starts over on return.
					startDetection = false;
					start = Time.time;
					barRect.width=Utils.getX(116);
				}
			} else if(hit.collider == null && startDetection == false){
				start = Time.time;
				barRect.width=Utils.getX(116);
				startDetection = false;
				achieve=false;
			} else {
				start = Time.time;
				barRect.width=Utils.getX(116);
				startDetection = false;
			}
			
		}
	}
	
	void OnGUI(){
		// Only draws while Update reported a parking hit on its latest frame and the game is
		// neither crashed nor over.
		if(startDetection && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver){
			if(barRect.width>0){
				// Shrinks per OnGUI call rather than per frame, and Unity can call OnGUI several
				// times a frame, so the fill time depends on event count; the ratio 116 to 0.4 is
				// 290 steps if getX scales both alike.
				barRect.width -= Utils.getX(0.4f);
				GUI.DrawTexture(new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20)),loading1);
				// The texture coordinates crop rather than squeeze the fill: at half width the u
				// range is 0 to 0.5, so only the left half of loading2 shows.
				GUI.DrawTextureWithTexCoords(barRect,loading2,new Rect(0,0,barRect.width/Utils.getX(116),1));
			}
			else{
				// Cleared before branching, so even a counter outside 1 to 8 stops the bar from
				// restarting.
				GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
				startDetection = false;
				// Each branch hands over to the next passenger: it advances the counter, sets
				// PassengerDrop, enables passenger N+1 and its destination, and hides passenger N
				// and its destination.
				if(PlayerPrefs.GetInt("ParkingLocation1") == 1) {
					PlayerPrefs.SetInt("ParkingLocation1", 2);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger2.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination2.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger1.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination1.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 2) {
					PlayerPrefs.SetInt("ParkingLocation1", 3);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger3.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination3.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger2.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination2.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 3) {
					PlayerPrefs.SetInt("ParkingLocation1", 4);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger4.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination4.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger3.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination3.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 4) {
					PlayerPrefs.SetInt("ParkingLocation1", 5);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger5.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination5.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger4.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination4.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 5) {
					PlayerPrefs.SetInt("ParkingLocation1", 6);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger6.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination6.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger5.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination5.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 6) {
					PlayerPrefs.SetInt("ParkingLocation1", 7);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger7.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination7.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger6.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination6.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 7) {
					PlayerPrefs.SetInt("ParkingLocation1", 8);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger8.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination8.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger7.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination7.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("ParkingLocation1") == 8) {
					// The eighth passenger wraps back to the first, making the route loop.
					PlayerPrefs.SetInt("ParkingLocation1", 1);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerDrop = true;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().PassengerGet = false;
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger1.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination1.SetActive(true);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger8.SetActive(false);
					GameObject.Find("GamePlay").GetComponent<GamePlayScript>().Passenger_Destination8.SetActive(false);
				}
			}
		}
	}
}
