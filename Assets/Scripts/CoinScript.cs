/*
 * Handles a pickup coin. The first trigger entry plays the parent's collection animation and the
 * grab sound, raises Coin_Tick with 1, and marks the coin collided. That raises its spin to 7 and
 * starts it shrinking until it is hidden. A coin that is never collected and has a timer from
 * SetTimer hides itself and its parent, setting isDestroyMe, once the timer's Toggle returns true.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
	private Timer coinDestroyTimer;
	public bool isDestroyMe;

	private int coinLaneType;
	private float rotationSpeed;
	private bool collided;
	public bool IsRotate;

	AudioClip sound_coinGrab;

    void Start()
    {
        isDestroyMe = false;
        rotationSpeed = 2.0f;
        collided = false;
        sound_coinGrab = Resources.Load("Sounds/CoinGrab", typeof (AudioClip)) as AudioClip;
        gameObject.AddComponent(typeof (AudioSource));
    }
    	
	public void SetTimer(Timer time){
		time.reset();
		coinDestroyTimer = time;
	}
	
	public Timer GetTimer(){
		return coinDestroyTimer;
	}
	
	public int GetLaneType(){
		return coinLaneType;
	}
	
	public void SetLaneType(int t){
		coinLaneType = t;
	}
	
	/// <summary>
	/// Acts only on the first call. Update treats a rotationSpeed of 7 as the signal to shrink.
	/// </summary>
	public void SetCollided(bool v){
		if (!IsCollided()) {
			collided = v;
            rotationSpeed = 7.0f;

			if(v == true && PlayerPrefs.GetInt("sound") == 1){
				audio.Play();		
			}
		
		}
	}
	
	public bool IsCollided(){
		return collided;
	}
	
	void Update () {
		if (IsRotate) {
			transform.Rotate (0, rotationSpeed, 0);
		}
        // Shrinks by 0.009 on each axis per frame. From scale 1, x turns negative after 112
        // frames, and the next frame deactivates the coin.
        if (transform.localScale.x > 0 && rotationSpeed == 7.0f)
        {
            transform.localScale = new Vector3(transform.localScale.x - 0.009f, transform.localScale.y - 0.009f, transform.localScale.z - 0.009f);
        }
        else if (transform.localScale.x < 0)
        {
            gameObject.SetActive(false);
        }
		
        if (IsCollided() == false && coinDestroyTimer && coinDestroyTimer.Toggle () == true) {
			isDestroyMe = true;
			gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
		}
	}
	
    public delegate void OnClickEvent(int q);
    public event OnClickEvent Coin_Tick;


	void ToggleDestroy(int t)
	{
	   isDestroyMe = true;
	}
		
	void OnTriggerEnter(Collider collider)
	{	
		if (!IsCollided ()) {
			
			transform.parent.gameObject.animation.Play ("CoinCollisionAnimation");			
			audio.PlayOneShot(sound_coinGrab);			
			// Needs a subscriber, since the event is invoked without a null check.
			Coin_Tick (1);
		
			SetCollided (true);
		}
	}
}
