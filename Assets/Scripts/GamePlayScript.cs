using UnityEngine;

/// <summary>
/// The level's state, on the object named and tagged "GamePlay". Passengers are picked up and
/// dropped in turn; the coins picked up are added to the player's coins.
/// </summary>
public class GamePlayScript : MonoBehaviour {
	public static bool isCrashed;
	public static bool isGameOver;
	public static bool isGamePaused;

	public bool PassengerGet;
	public bool PassengerDrop;

	public GameObject Passenger1, Passenger2, Passenger3, Passenger4, Passenger5, Passenger6, Passenger7, Passenger8;
	public GameObject Passenger_Destination1, Passenger_Destination2, Passenger_Destination3, Passenger_Destination4;
	public GameObject Passenger_Destination5, Passenger_Destination6, Passenger_Destination7, Passenger_Destination8;

	// Seconds the level lasts.
	public float timeDuration = 120f;

	void Start () {
		isCrashed = false;
		isGameOver = false;
		isGamePaused = false;
		PassengerGet = true;
		foreach (CoinScript coin in FindObjectsOfType(typeof(CoinScript))) {
			coin.Coin_Tick += Coin_Tick;
		}
		GameTimer timer = GetComponent<GameTimer>();
		timer.SetTimeDuration(timeDuration);
		timer.StartTime();
	}

	void Coin_Tick (int q) {
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + q);
		PlayerPrefs.Save();
	}

	// Once a passenger is dropped, the next one can be picked up.
	void Update () {
		if (PassengerDrop) {
			PassengerDrop = false;
			PassengerGet = true;
		}
	}

	void SetGameOverWithCrash (int crash) {
		isGameOver = true;
		isCrashed = crash == 1;
	}
}
