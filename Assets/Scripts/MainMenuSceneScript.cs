/*
 * Drives the main menu. On start it writes default PlayerPrefs values, starts looping menu music,
 * may show a rate-us dialog and wires the scene's named buttons to click handlers. Update handles
 * raycast clicks on world objects for choosing the driving style and muting music, plus the
 * Android back key. The static disableButtons flag goes up while the rate-us dialog or the
 * driving-style panel is open and comes down when either closes.
 */
using UnityEngine;

public class MainMenuSceneScript : MonoBehaviour {
public static bool disableButtons=false;
    private int adCount =0;
	private RateUsDialog rateusDialog;

    public Texture2D background_mainMenu;
    public Texture2D mainMenu_logo;

    public GUISkin skin_mainmenu_music;
    public GUISkin skin_mainmenu_sound;
    public GUISkin skin_mainmenu_play;
    public GUISkin skin_mainmenu_coinshop;
    public GUISkin skin_mainmenu_help;
    public GUISkin skin_mainmenu_more;
    public GUISkin skin_mainmenu_topapps;
    public GUISkin skin_mainmenu_feedback;

    public GameObject BackMenu;
    bool trig = false;
    float time;

    public AudioClip sound_touch;
    public AudioSource mainmenuSource;
    public Texture2D light1;
    public AudioClip Menubackground;
    public AudioClip soundvocal;

    GameObject PlayButton;
    GameObject FeedbackButton;
    GameObject MoreButton;
    GameObject TopappsButton;
    GameObject leaderboard;
    public GameObject drivingstyle;
    public GameObject tilt;
    public GameObject steering;

    public GameObject settings;
    public GameObject Lights;
    public GameObject MusicButton;

    public Sprite OffImage;
    public Sprite OnImage;
    bool SoundPlay;

    RaycastHit hit;



    void OnApplicationQuit()
    {
    }
	void UnlockAll()
	{
        PlayerPrefs.SetInt("levels", 20);
        for (int i = 1; i <= 4; i++)
        {

            PlayerPrefs.SetInt("car" + i, 1);
        }
		PlayerPrefs.SetInt ("unlock_all",1);

        PlayerPrefs.Save();

	}

	// Use this for initialization
	void Start () {
		// These values are rewritten on every visit to the menu, so cars 0 to 3 are set to 1 and
		// the level goes back to 1 here.
		PlayerPrefs.SetInt ("mode",1);
		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt("car"+i, 1 );
		}
        PlayerPrefs.SetInt("mode", 1);
		PlayerPrefs.SetInt("level",1);
        PlayerPrefs.SetInt("modeCheck",1);

		if(PlayerPrefs.GetInt("steering") == 0)
		{
			PlayerPrefs.SetInt("steering",0);
		} 
		if(PlayerPrefs.GetInt("steering") ==1)
		{
			PlayerPrefs.SetInt("steering",1);
		}
		
		// Adds a looping source for the menu background clip.
		mainmenuSource = gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip =Menubackground;
		mainmenuSource.loop = true;
		mainmenuSource.playOnAwake = true;
		mainmenuSource.rolloffMode = AudioRolloffMode.Linear;
		audio.Play();

        disableButtons = false;

        Screen.orientation = ScreenOrientation.LandscapeLeft;

		rateusDialog = new RateUsDialog();

		rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
		rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick;

		// A "rateus" value of 2 shows the dialog once. It is reset to 0 here, and choosing to rate
		// later sets it to -1.
		if(PlayerPrefs.GetInt("rateus",0) == 2 && (PlayerPrefs.GetInt("rateus",0) != -1))
		{
			PlayerPrefs.SetInt("rateus",0);
			time = Time.time;
			rateusDialog.Show();
			
			disableButtons=true;
		}

        PlayerPrefs.SetInt("ads", 1);
        PlayerPrefs.Save();
		// GameObject.Find returns only active objects, so each of these names must exist and be
		// active in the scene, or the GetComponent calls that follow throw.
		GameObject.Find ("PlayButton").GetComponent<DialogButton>().TouchDown_Click_Event += Play_ButtonClick;
		PlayButton = GameObject.Find ("PlayButton");
		FeedbackButton = GameObject.Find ("FeedbackButton");
		MoreButton = GameObject.Find ("MoreButton");
		TopappsButton = GameObject.Find ("TopappsButton");
		leaderboard = GameObject.Find ("LeaderBoard");
		FeedbackButton.GetComponent<DialogButton>().TouchDown_Click_Event += Feedback_ButtonClick;
		MoreButton.GetComponent<DialogButton>().TouchDown_Click_Event += More_ButtonClick;
		TopappsButton.GetComponent<DialogButton>().TouchDown_Click_Event += Topapps_ButtonClick;
		leaderboard.GetComponent<DialogButton>().TouchDown_Click_Event += button_Leaderboard;
		// Pulses the play button between full and half alpha each second, reversing direction in a
		// ping-pong loop.
		iTween.FadeTo (PlayButton, iTween.Hash ("alpha", 0.5f , "time", 1f , "looptype" , iTween.LoopType.pingPong));
		AdNetworkID_Android.LoadAdNetworks();
		// A MainMenuReturn value of 1 loads an ad once and is then cleared, so a plain menu visit
		// does not repeat it.
		if(PlayerPrefs.GetInt("MainMenuReturn") == 1)
		{
		
			LeadBoltAppFireworkWrapper.Instance().LoadAd();
			PlayerPrefs.SetInt("MainMenuReturn" , 0);
		}
    }
    public void f1()
    {
        iTween.RotateTo(PlayButton.transform.gameObject, iTween.Hash("rotation", new Vector3(0f,0f,10f), "time", 2f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
    }
	
   
    void Play_ButtonClick(GameObject sender)
    {
        Play_ButtonClickSound();
        Application.LoadLevel("Car Selection Scene");
    }
    void Feedback_ButtonClick(GameObject sender)
    {
		
        audio.PlayOneShot(sound_touch);

    }
	void button_Leaderboard(GameObject sender)
	{
		Play_ButtonClickSound ();
	}
    void More_ButtonClick(GameObject sender)
    {
        Play_ButtonClickSound();
        Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
    }
    void Store_ButtonClick()
    {
        Play_ButtonClickSound();
    }
    void Topapps_ButtonClick(GameObject sender)
    {
        Play_ButtonClickSound();
    }

    // Update is called once per frame
    void Update()
    {
        iTween.FadeTo (Lights, iTween.Hash ("amount", 0 , "time" , 1f, "looptype" , iTween.LoopType.loop));

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast (ray, out hit)) {
			if (Input.GetMouseButtonDown (0)) {
				// Only the object under the pointer at click time is tested. The settings object
				// opens the driving-style panel and blocks the buttons until a choice is made.
				if (hit.collider.gameObject == settings) {
					drivingstyle.SetActive (true);
					disableButtons=true;

				}

				// The steering object stores 0 and the tilt object stores 1 under "steering". Both
				// close the panel and unblock the buttons.
				if (hit.collider.gameObject == steering) {
					PlayerPrefs.SetInt ("steering", 0);
					disableButtons=false;
                    drivingstyle.SetActive (false);
				}


				if (hit.collider.gameObject == tilt) {
					PlayerPrefs.SetInt ("steering", 1);
					disableButtons=false;
                    drivingstyle.SetActive (false);
				}

                if (hit.collider.gameObject == MusicButton)
                {
                    // SoundPlay true means the AudioSource on this object is muted, and the button
                    // shows OnImage in that state. Each click flips both.
                    if (SoundPlay == false) {
                        MusicButton.GetComponent<SpriteRenderer>().sprite = OnImage;
                        transform.GetComponent<AudioSource>().volume = 0;
                        SoundPlay = true;
                   }
                  else
                  {
                      MusicButton.GetComponent<SpriteRenderer>().sprite = OffImage;
                      transform.GetComponent<AudioSource>().volume = 1;
                      SoundPlay = false;
                  }
                    

                }
          }
        }


        // On Android the back key arrives as Escape, so it quits the app from the menu.
        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            Application.Quit();
        }
    }

    void OnGUI()
    {
		if(rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = false;
		}
		// The dialog is drawn with GUI enabled so its buttons respond.
		if(rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = true;
			rateusDialog.OnGUI();
		}
    }
	void Play_ButtonClickSound () {
		audio.PlayOneShot(sound_touch);
	}
	
	void RateUs_Button_Sure_OnClick()
	{
		// -1 records that the player chose to rate, so the value 2 that opens the dialog is gone.
		PlayerPrefs.SetInt("rateus",-1);
		PlayerPrefs.Save();
		rateusDialog.Hide();
		Play_ButtonClickSound();
		disableButtons=false;
		Application.OpenURL("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);
	}
	
	void RateUs_Button_Later_OnClick()
	{
		// Later leaves "rateus" at 0, as set when the dialog opened.
		rateusDialog.Hide();
		Play_ButtonClickSound();
		disableButtons=false;
	}
	
}
