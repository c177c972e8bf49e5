/*
 * Runs the truck selection screen. Only the entry of cars at currentIndex is active. The next and
 * previous buttons in OnGUI move currentIndex and read the PlayerPrefs key "car"+number to decide
 * whether the shown truck is locked. Start must run first, because it fills the static price and
 * stat tables that OnGUI, the dialog handlers and the static checkCarUnlock all index by truck. A
 * locked truck is unlocked with saved cash through UnlockCarDialog, or marked owned by
 * StoreScript's success event. Playing an unlocked truck writes its stats to PlayerPrefs and loads
 * the next scene.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour{	

	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin skin_tapToUnlock;
	
	public Texture2D box_coins;
	public Texture2D box_cash;
	public Texture2D box_specs;
	public Texture2D bar_steering;
	public Texture2D bar_engine;
	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;
	public Texture2D texture_carselect;
	public Texture2D texture_background;
	
	/// <summary>
	/// Holds one truck object per slot, in the same order as the static tables. The active object's
	/// name is saved as selected_car.
	/// </summary>
	public GameObject[] cars;	
	/// <summary>
	/// These are static so that checkCarUnlock can read them without an instance. They stay null
	/// until Start has run, and are indexed by truck, 0 to 2.
	/// </summary>
	public static int [] cashValues;
	public static int [] coinValues;
	public static int [] carScoreValues;
	/// <summary>
	/// Only size the animated bars on screen; gameplay receives steerValues and engineValues
	/// instead.
	/// </summary>
	public static int[] carSteerValues;
	public static int[] carEngineValues;
	
	public static int [] steerValues;
	public static int [] engineValues;
 	/// <summary>
 	/// Holds 0 or 1 per truck index and is saved under fourwheeldrive when Play is pressed.
 	/// </summary>
 	public static int [] isFourWheelDrive;
	
	int currentIndex;
	int previousIndex;
	
	/// <summary>
	/// Hold the bar widths in pixels that the bars animate from. They are 0 after Start, so the
	/// first truck's bars grow from empty.
	/// </summary>
	float oldSteerValue;
	float oldEngineValue;
		
	int totalCoins;
	int totalCash;

	int dialogIndex;
	
	//Locked car logic
	bool isCurrentCarLocked;
	
	
	/// <summary>
	/// Copied into GUI.enabled each OnGUI call; while it is false, the screen buttons ignore
	/// clicks.
	/// </summary>
	bool enableGUI;


	NoCoinsDialog noCoinsDialog;
	NotEnoughCashDialog notEnoughCashDialog;
	NotEnoughCoinsDialog notEnoughCoinsDialog;
	UnlockCarDialog unlockCarDialog;

	/// <summary>
	/// Elapsed seconds feed the bar Lerp, whose t is clamped at 1. Resetting the timer on each
	/// switch makes the bars animate over one second.
	/// </summary>
	Timer time;	
	
	public GameObject texture_loading;
	public GameObject texture_loading2;
	
	public AudioClip sound_touch;
	public AudioClip sound_carselect; 

	bool hasNewLevelLoaded;
	
    public GameObject Loading;
	
	StoreScript storeScript;
	
	bool Car2Purchased;
	bool Car3Purchased;
	
	bool isInAppPurchasing;
	
	
	public GameObject BackMenu;
	
	/// <summary>
	/// Checks truck 3 and then truck 2 (i runs 2 down to 1, so truck 1 is never checked). It
	/// returns "bus"+number for the first truck that the given cash and coins both cover and that
	/// PlayerPrefs does not mark as owned; otherwise it returns an empty string. Example: cash
	/// 40000 and coins 0 fail truck 3's 1200-coin price but meet truck 2's 31000, giving "bus2" if
	/// car2 is below 1. Start must have filled the tables first.
	/// </summary>
	public static string checkCarUnlock(int cash,int coins)
	{

		string selectedCar="";
		
		// The result keys are cleared first, so a call that finds no truck leaves no result from
		// an earlier call.
		PlayerPrefs.SetString("checkCarUnlock_Name","");
		PlayerPrefs.SetInt("checkCarUnlock_Cash",0);
		PlayerPrefs.SetString("checkCarUnlock_Coins","");

		for( int i=2 ;i > 0 ;i-- )
		{
			
			if( cash >= cashValues[i] && coins >= coinValues[i] && PlayerPrefs.GetInt("car"+(i+1))<1)
			{
				selectedCar = "bus"+(i+1);

				
				PlayerPrefs.SetString("checkCarUnlock_Name",selectedCar);
				PlayerPrefs.SetInt("checkCarUnlock_Cash",cashValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins",coinValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_car",i+1);
				PlayerPrefs.SetString("checkCarUnlock_selected_car",selectedCar);
								
				PlayerPrefs.SetInt("checkCarUnlock_steer",steerValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_engine",engineValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore",carScoreValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive",isFourWheelDrive[i]);
										
				PlayerPrefs.Save();
				break;
			}
		}	
	
	
		PlayerPrefs.Save();
		return selectedCar;
	}

    /// <summary>
    /// Clearing the flag lets Update handle Escape again.
    /// </summary>
    public void FailPurchaseEventListener()
    {
        isInAppPurchasing = false;
    }

	// Use this for initialization
	void Start (){
		
		int instruction = PlayerPrefs.GetInt("instruction");	
		
		PlayerPrefs.SetInt("mode",1);	
		// The store component is added at runtime. Both outcome events clear isInAppPurchasing.
		storeScript = transform.gameObject.AddComponent<StoreScript>();
		storeScript.SuccessfullPurchase_Event += StoreSuccessfullPurchaseEventListener;
        storeScript.FailPurchase_Event += FailPurchaseEventListener;

		InitializeDialogs();
		// The handler is attached before deactivation, because GameObject.Find only finds active
		// objects.
		GameObject.Find("BuyButton").GetComponent<DialogButton>().TouchDown_Click_Event += BuyButton_OnClick;
		GameObject.Find("BuyButton").SetActive(false);
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
        oldSteerValue = oldEngineValue = 0f;

		// Truck 1 is always owned, so the lock check for car1 reads 1.
		PlayerPrefs.SetInt("car1",1);
		PlayerPrefs.Save();
		
		isCurrentCarLocked = false;	
		
		time = (Timer)GameObject.Find("Timer").GetComponent("Timer");
		time.Start();
		
		// All trucks are hidden except the first, which matches currentIndex 0.
		for(int i = 0; i < cars.Length; i++){
			cars[i].SetActive(false);
		}
		cars[0].SetActive(true);
		
		currentIndex = previousIndex = 0;
		
		// cars.Length must not exceed this count, since OnGUI indexes every table with
		// currentIndex up to cars.Length - 1.
		int numTrucks = 3;
		
		cashValues = new int[numTrucks];
		coinValues = new int[numTrucks];
		carScoreValues = new int[numTrucks];
		steerValues = new int[numTrucks];
		engineValues = new int[numTrucks];
		carSteerValues = new int[numTrucks];
		carEngineValues = new int[numTrucks];
	
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");

		// Truck 1 is free, truck 2 costs only cash, and truck 3 costs cash and coins.
		cashValues[0] = 0;
		cashValues[1] = 31000;
		cashValues[2] = 70000;
		coinValues[0] = 0;
		coinValues[1] = 0;
		coinValues[2] = 1200;

		steerValues[0] = 20;
		steerValues[1] = 23;
		steerValues[2] = 28;
		engineValues[0] = 22;
		engineValues[1] = 32;
		engineValues[2] = 33;

		carScoreValues[0] = 250;
		carScoreValues[1] = 500;
		carScoreValues[2] = 1000;

		carSteerValues[0] = 20;
		carSteerValues[1] = 30;
		carSteerValues[2] = 35;
		carEngineValues[0] = 20;
		carEngineValues[1] = 30;
		carEngineValues[2] = 35;

		isFourWheelDrive = new int[]{0,0,0,1};	
		
		// Font sizes are scaled through Utils.getY so that labels follow the screen height.
		skin_button_play.label.fontSize = (int)Utils.getY(22);
		skin_button_play.label.fontStyle = FontStyle.Normal;
		
		skin_button_back.label.fontSize = (int)Utils.getY(22);
		skin_button_back.label.fontStyle = FontStyle.Normal;
		enableGUI = true;						
		texture_loading2.SetActive(false);
	}
	
	/// <summary>
	/// The product id is not read: whichever truck is shown when the event arrives is marked owned.
	/// </summary>
	public void StoreSuccessfullPurchaseEventListener(string productId)
	{
        isInAppPurchasing = false;

        PlayerPrefs.SetInt("car" + (currentIndex + 1), 1);
        isCurrentCarLocked = false;

		if(currentIndex == 1)
		{
			print("Truck Purchased 2.");
		}
		
		if(currentIndex == 2)
		{
			print("Truck Purchased 3.");
		}

        if (Application.platform == RuntimePlatform.Android)
        {
            FlurryAgent.Instance.logEvent("Car Purchased");

        }
        else
        {
            FlurryAgent.Instance.logEvent("Car Purchased");

        }
	}
	
	/// <summary>
	/// Acts only while the shown truck is locked. The product id uses the zero-based index, so
	/// truck 3 requests a name ending in 2.
	/// </summary>
	void BuyButton_OnClick (GameObject sender) {

        if (
            !isCurrentCarLocked)
        {
            return;
        }
		
		storeScript.PurchaseProduct("heavy_truck_driver_truck"+currentIndex);
				
	}
	
	
	//Dialogs
	void InitializeDialogs () {		
		//Initialize no coins Dialog
		
		noCoinsDialog = new NoCoinsDialog ();
		noCoinsDialog.NoCoins_Button_Later_OnClick += NoCoins_Button_Later_OnClick;
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick += NoCoins_Button_Morecoins_OnClick;
		
		//Initialize not enough cash dialog		
		notEnoughCashDialog = new NotEnoughCashDialog ();
		notEnoughCashDialog.NoCash_Button_Ok_OnClick += NoCoins_Button_Later_OnClick;
		
		//Initialize not enough coins dialog		
		notEnoughCoinsDialog = new NotEnoughCoinsDialog ();
		
		//Initialize locked car purchase dialog
		
		unlockCarDialog = new UnlockCarDialog (); 
		unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
		unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
			
	}
	
	/// <summary>
	/// Shows the loading overlay before scene 4 loads.
	/// </summary>
	void NoCoins_Button_Morecoins_OnClick () {
		Play_ButtonClickSound ();
		enableGUI = true;
		texture_loading.SetActive(true);
		Application.LoadLevel (4);	
	}
	
	void NoCoins_Button_Later_OnClick () {		
		Play_ButtonClickSound ();
		noCoinsDialog.Hide ();
		enableGUI = true;
	}
	
	/// <summary>
	/// Only cash decides the unlock, yet the coin price is subtracted too, and the saved totals are
	/// clamped at 0. Example: 75000 cash and 500 coins buying truck 3 saves cash 5000 and coins 0.
	/// </summary>
	void UnlockCar_Yes_OnClick () {	
		
		
		Play_ButtonClickSound();
		if (totalCash >= cashValues[currentIndex]) {
			

			PlayerPrefs.SetInt("car"+(currentIndex+1),1);
			isCurrentCarLocked = false;			
			unlockCarDialog.Hide ();
			enableGUI = true;

			totalCash -= cashValues[currentIndex];
			totalCoins -= coinValues[currentIndex];				
			
			PlayerPrefs.SetInt("cash",(totalCash < 0? 0:totalCash));
			PlayerPrefs.SetInt("coins",(totalCoins < 0? 0:totalCoins));	
			
			PlayerPrefs.Save();		
		}
		else {
            unlockCarDialog.Hide();
			if (totalCash < cashValues[currentIndex]) {
				notEnoughCashDialog.Show ();
			}
		}
	}
	
	void UnlockCar_No_OnClick () {		
		Play_ButtonClickSound ();
		unlockCarDialog.Hide ();
		enableGUI = true;
	}
	
	
	// Update is called once per frame
	void Update () {
        // Update returns early while isInAppPurchasing is set.
        if (isInAppPurchasing)
        {
            return;
        }


		// Escape goes back to MainMenuScene.
		if(Input.GetKeyDown(KeyCode.Escape)){
		    Application.LoadLevel("MainMenuScene");
				return;			
				

		}
								
	}
	
	void OnGUI() {			
		// While texture_loading2 is active, nothing is drawn; the first such frame only sets
		// hasNewLevelLoaded. Once Play shows that overlay, the screen stops drawing.
		if (texture_loading2.activeSelf == true && hasNewLevelLoaded == false){
			hasNewLevelLoaded = true;
		}
		else if(!texture_loading2.activeSelf)
		{
			
			GUI.enabled = enableGUI;
			// Draws two cash boxes; the totalCash and price labels drawn later use the same top
			// offset.
			GUI.DrawTexture (new Rect (Screen.width - Utils.getX(box_cash.width+10), Utils.getY(60), Utils.getX(box_cash.width), Utils.getY(box_cash.height)), box_cash);
			
			GUI.DrawTexture (new Rect (Screen.width - Utils.getX(box_cash.width+610), Utils.getY(60), Utils.getX(box_cash.width), Utils.getY(box_cash.height)), box_cash);
			
			GUI.DrawTexture(new Rect(Utils.getX(60), Utils.getY(430), Utils.getX(bar_steering_back.width-2), Utils.getY(bar_steering_back.height)), bar_steering_back);
			GUI.DrawTexture(new Rect(Utils.getX(60), Utils.getY(380), Utils.getX(bar_engine_back.width-2), Utils.getY(bar_engine_back.height)), bar_engine_back);
			
			// Each bar's width moves by Lerp from the old width to a target width. Steering's
			// target is carSteerValues × scaled(bar width + 40) / 50, and the engine's is
			// carEngineValues × scaled(bar width + 50) / 100. Both use the bar_steering texture.
			// Example: a value of 35 gives 0.7 and 0.35 of those scaled widths.
			GUI.DrawTexture(new Rect(Utils.getX(67), Utils.getY(433), Mathf.Lerp(oldSteerValue, (carSteerValues[currentIndex] * Utils.getX(bar_steering.width+40))/50, time.GetElapsedSeconds()), Utils.getY(bar_steering.height/2)), bar_steering);
			GUI.DrawTexture(new Rect(Utils.getX(67), Utils.getY(383), Mathf.Lerp(oldEngineValue, (carEngineValues[currentIndex] * Utils.getX(bar_steering.width+50))/100, time.GetElapsedSeconds()), Utils.getY(bar_steering.height/2)), bar_steering);
			
		    if(isCurrentCarLocked)
				GUI.DrawTexture(new Rect(Utils.getX(480), Utils.getY(250), Utils.getX(texture_lock.width), Utils.getY (texture_lock.height)), texture_lock);		
			
				
			// The next button is hidden on the last truck, so currentIndex never passes
			// cars.Length - 1.
			if (currentIndex != cars.Length - 1) {
				GUI.skin = skin_button_next;
				if(GUI.Button(new Rect(Utils.getX(680), Utils.getY (270), Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(skin_button_next.button.normal.background.height)), "")){
					Play_ButtonClickSound ();
					time.reset();
					// The bars start from the widths drawn for the truck shown until now.
					oldSteerValue = (carSteerValues[currentIndex] * Utils.getX(bar_steering.width+40))/50;
					oldEngineValue = (carEngineValues[currentIndex] * Utils.getX(bar_steering.width+50))/100;
					previousIndex = currentIndex;
					currentIndex++;
					cars[currentIndex].SetActive(true);
					cars[previousIndex].SetActive(false);				
					isCurrentCarLocked = false;	
					
					// Lock state is recomputed after every move. The default 0 marks trucks that
					// have never been bought as locked.
					if(PlayerPrefs.GetInt("car"+(currentIndex+1),0)==0){
						isCurrentCarLocked = true;	
					}					
				}
			}
		
			// Mirrors the next button, and is hidden on the first truck.
			if (currentIndex != 0){
				GUI.skin = skin_button_prev;
				if(GUI.Button(new Rect(Utils.getX(100), Utils.getY (270), Utils.getX(skin_button_prev.button.normal.background.width), Utils.getY(skin_button_prev.button.normal.background.height)),"")){
					Play_ButtonClickSound ();
					
					time.reset();
					oldSteerValue = (carSteerValues[currentIndex] * Utils.getX(bar_steering.width+40))/50;
					oldEngineValue = (carEngineValues[currentIndex] * Utils.getX(bar_steering.width+50))/100;
					previousIndex = currentIndex;
					currentIndex--;
					cars[currentIndex].SetActive(true);
					cars[previousIndex].SetActive(false);
					isCurrentCarLocked = false;								
					if(PlayerPrefs.GetInt("car"+(currentIndex+1),0)==0){
						isCurrentCarLocked = true;	
					}
					
				}			
			}	

			GUI.skin = skin_button_back;
			if(GUI.Button(new Rect(Utils.getX(270), Screen.height-Utils.getY(110), Utils.getX(skin_button_back.button.normal.background.width), Utils.getY(skin_button_back.button.normal.background.height)),"")){
				Play_ButtonClickSound ();
				// Back loads scene 0 directly.
				Application.LoadLevel(0); // scene to load
				
			}
			
			GUI.skin = skin_button_play;
			if(GUI.Button(new Rect(Screen.width - Utils.getX(220), Screen.height - Utils.getY(110), Utils.getX(skin_button_play.button.normal.background.width), Utils.getY(skin_button_play.button.normal.background.height)),"")){
				Play_ButtonClickSound();
				
				// A locked truck disables the screen GUI and opens the unlock dialog. The dialog
				// is drawn below with GUI.enabled forced to true.
				if (isCurrentCarLocked) {
					enableGUI = false;
					unlockCarDialog.Show ();					
				}
				else{
					// The truck is identified by its object name, and the trailer key stores the
					// index.
					PlayerPrefs.SetString("selected_car",cars[currentIndex].name);					
					PlayerPrefs.SetInt("trailer",currentIndex);

					PlayerPrefs.SetInt("steer",steerValues[currentIndex]);
					PlayerPrefs.SetInt("engine",engineValues[currentIndex]);
					PlayerPrefs.SetInt("carscore",carScoreValues[currentIndex]);
					PlayerPrefs.SetInt("fourwheeldrive",isFourWheelDrive[currentIndex]);
				
					PlayerPrefs.Save();
					
					texture_loading2.SetActive(true);					
					// InstructionScene is shown while the stored counter is below 3; after that,
					// Level1 loads directly.
					int instruction = PlayerPrefs.GetInt("instruction");
					if(instruction < 3)
					{							
						
						instruction++;
						PlayerPrefs.SetInt("instruction",++instruction);					
						Application.LoadLevel("InstructionScene");
					}	else {
						Application.LoadLevel("Level1");
					}
				}											
			}
			
			GUI.skin = skin_button_play;
			GUI.Label(new Rect(Screen.width - Utils.getX(125), Utils.getY (60) , Utils.getX(220), Utils.getY(200)), totalCash+"");
			
			GUI.skin = skin_button_back;
			// This bold style is set every frame on the back skin, whose font Start had set to
			// Normal.
			skin_button_back.label.fontStyle = FontStyle.Bold;
			GUI.Label(new Rect(Utils.getX(70) , Utils.getY (60) , Utils.getX(85), Utils.getY(150)), " "+cashValues[currentIndex]);

			
			// Only one dialog is drawn per frame, in this priority order. noCoinsDialog keeps
			// whatever GUI.enabled state enableGUI left.
			if (noCoinsDialog.isShown == true) {
				noCoinsDialog.OnGUI ();
			} 
			else if (notEnoughCashDialog.isShown == true) {
				GUI.enabled = true;
				notEnoughCashDialog.OnGUI ();
			} 
			else if(notEnoughCoinsDialog.isShown == true){
				GUI.enabled = true;
				notEnoughCoinsDialog.OnGUI();
			}
			else if(unlockCarDialog.isShown == true){
				GUI.enabled = true;
				unlockCarDialog.OnGUI();
			}			
		}
	}
	
/// <summary>
/// Plays sound_touch through this object's AudioSource.
/// </summary>
void Play_ButtonClickSound () {
		audio.PlayOneShot (sound_touch);
	}
	
	
		
}
