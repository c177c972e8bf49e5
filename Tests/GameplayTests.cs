/*
 * Plays Level1 by moving the truck with "move" and letting frames pass, then reads the flags, the
 * prefs, the drawn GUI and the wheel colliders. The cases cover dropping passengers, stopping in
 * the parking zone, coins, the time bar, driving, the arrows, the bumper and the character.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : Harness
{
	[Fact]
	public void StayingOverTheSpotDropsThePassengerAndTheCycleWrapsFromEightToOne()
	{
		Start("Level1");
		// −970, z 30 is Passenger_Destination1's spot (x −1000 + 30 × 1).
		Run("move Truck -970 2 30", "wait 4");
		Assert.True(Drawn("loading2"));
		// Leaving the spot refills the bar.
		Run("move Truck -1000 2 0", "frames 1", "move Truck -970 2 30", "wait 4");
		// After the second four-second stay, the drop has not yet counted; one second more moves
		// the turn on to passenger 2.
		Assert.Equal(1, PlayerPrefs.GetInt("ParkingLocation1"));
		Run("wait 1");
		// The turn moves on: pair 2 is active, pair 1 is hidden, and PassengerGet is true again.
		Assert.Equal(2, PlayerPrefs.GetInt("ParkingLocation1"));
		Assert.True(Find("Passenger2").activeSelf && Find("Passenger_Destination2").activeSelf);
		Assert.False(Find("Passenger1").activeSelf || Find("Passenger_Destination1").activeSelf);
		Assert.True(Get<GamePlayScript>("GamePlay").PassengerGet);

		// At the eighth passenger, the next drop brings back the first.
		PlayerPrefs.SetInt("ParkingLocation1", 8);
		Find("Passenger_Destination2").SetActive(false);
		Find("Passenger_Destination8").SetActive(true);
		// −760 is −1000 + 30 × 8, the eighth destination's spot.
		Run("move Truck -760 2 30", "wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("ParkingLocation1"));
		Assert.True(Find("Passenger1").activeSelf && Find("Passenger_Destination1").activeSelf);
		Assert.False(Find("Passenger_Destination8").activeSelf);
	}

	[Fact]
	public void StoppingInTheParkingZoneEndsTheLevelAsACrashAfterTenSeconds()
	{
		Start("Level1");
		// Driving off before the ten seconds are up stops the count, and coming back starts it anew.
		Run("move Truck -1100 2 0", "wait 5", "move Truck -1000 2 0", "wait 6");
		Assert.False(GamePlayScript.isGameOver);
		// 9.9 seconds in the zone is not yet enough, and 0.2 more passes ten seconds.
		Run("move Truck -1100 2 0", "wait 9.9");
		Assert.False(GamePlayScript.isGameOver);
		// Ending in the parking zone counts as a crash.
		Run("wait 0.2");
		Assert.True(GamePlayScript.isGameOver);
		Assert.True(GamePlayScript.isCrashed);
	}

	[Fact]
	public void ACoinIsCollectedOnceThenShrinksAway()
	{
		Start("Level1", "coins=5");
		// −50 on z is the coin's place.
		Run("move Truck -1000 2 -50", "frames 1");
		Assert.Contains("CoinParent plays animation CoinCollisionAnimation", printed);
		// The truck leaves and returns to the coin, which must not pay again.
		Run("move Truck -1000 2 0", "frames 1", "move Truck -1000 2 -50", "frames 1");
		// 5 became 6: GamePlayScript.Coin_Tick added the coin and saved the prefs, and the second
		// visit added nothing.
		Assert.Contains("coins=6", File.ReadAllLines(prefsFile));
		Run("wait 2");
		// The coin itself is hidden, while its parent stays.
		Assert.False(Find("Coin").activeSelf);
		Assert.True(Find("CoinParent").activeSelf);
	}

	[Fact]
	public void AnUncollectedCoinGoesWhenItsTimerFires()
	{
		Start("Level1");
		// The coin's timer was set to 30 seconds in Scenes.
		Run("wait 29.9");
		Assert.True(Find("CoinParent").activeSelf);
		Run("wait 0.2");
		Assert.False(Find("CoinParent").activeSelf);
	}

	static float TimeBarWidth()
	{
		// The time bar's GUI line reads like "Texture x,y WxH timebar"; its third word holds the
		// size, and the width comes before the 'x'.
		var line = GUI.drawn.Single(l => l.EndsWith(" timebar"));
		return float.Parse(line.Split(' ')[2].Split('x')[0]);
	}

	[Fact]
	public void TimeBarShrinksHoldsWhilePausedAndTheLevelEndsWhenTimeIsUp()
	{
		Start("Level1");
		Run("wait 60");
		// Half of the 120-second level has passed.
		Assert.InRange(TimeBarWidth(), 99, 101);
		var timer = Get<GameTimer>("GamePlay");
		Assert.InRange(timer.GetElapsedTime(), 59, 60);
		// Thirty paused seconds leave the bar unchanged.
		timer.Pause();
		Run("wait 30");
		Assert.InRange(TimeBarWidth(), 99, 101);
		timer.Resume();
		// The remaining 60 seconds end between 59.9 and 60.1 more seconds, and a timed-out end is
		// not a crash.
		Run("wait 59.9");
		Assert.False(GamePlayScript.isGameOver);
		Run("wait 0.2");
		Assert.True(GamePlayScript.isGameOver);
		Assert.False(GamePlayScript.isCrashed);
	}

	[Fact]
	public void ThrottleDrivesTheRearWheelsSteeringTurnsTheFrontAndTheBrakeCutsTheMotor()
	{
		Start("Level1");
		System.Func<int, WheelCollider> wheel = n => Get<WheelCollider>("WheelCollider" + n);
		Run("axis Vertical 1", "axis Horizontal -0.5", "frames 1");
		// Full throttle drives only the rear wheels 3 and 4.
		Assert.Equal(345f, wheel(3).motorTorque, 2);
		Assert.Equal(345f, wheel(4).motorTorque, 2);
		Assert.Equal(0, wheel(1).motorTorque);
		// Steering turns the front wheels, and the wheel model follows the collider's angle.
		Assert.Equal(-10, wheel(2).steerAngle);
		Assert.Equal(-10, Find("Wheel1").transform.localEulerAngles.y);
		Run("hold space", "frames 1");
		Assert.Equal(0, wheel(3).motorTorque);
		// Space holds the brake on all four wheels and cuts the motor.
		Assert.All(new[] { 1, 2, 3, 4 }, n => Assert.Equal(100, wheel(n).brakeTorque));
		Run("let space", "frames 1");
		Assert.Equal(0, wheel(1).brakeTorque);
		Assert.Equal(345f, wheel(3).motorTorque, 2);
		// The same on a device that runs at half the frame rate.
		Application.targetFrameRate = 30;
		// At 30 fps the torque stays the same, so it does not depend on the frame rate.
		Run("frames 1");
		Assert.Equal(345f, wheel(3).motorTorque, 2);
	}

	[Fact]
	public void TouchingAnArrowHoldsItOnTheTruckUntilTheTouchEnds()
	{
		Start("Level1");
		var arrows = Get<ArrowControls>("Truck");
		// 860,100 is ArrowRight's screen point.
		Input.touches = new[] { new Touch { position = new Vector2(860, 100), phase = TouchPhase.Began } };
		Run("frames 1");
		Assert.True((bool)Field(arrows, "isRightArrowClicked"));
		Assert.False((bool)Field(arrows, "isLeftArrowClicked"));
		Input.touches = new[] { new Touch { position = new Vector2(860, 100), phase = TouchPhase.Ended } };
		Run("frames 1");
		Assert.False((bool)Field(arrows, "isRightArrowClicked"));
		// A finger that slides off the arrow before lifting lets it go as well.
		Run("slide ArrowLeft 480 100");
		Assert.False((bool)Field(arrows, "isLeftArrowClicked"));
	}

	[Fact]
	public void TheBumperHittingAWallSetsTheCollisionFlagsUntilItLeaves()
	{
		Start("Level1");
		var bumper = Get<CollisionDetection>("Bumper");
		// Two frames let the bumper reach the wall and the contact register.
		Run("move Truck -1000 2 97", "frames 2");
		Assert.True((bool)Field(bumper, "isCollideEnter"));
		Assert.True((bool)Field(bumper, "isCollided"));
		// At z 90, the bumper is clear of the wall again.
		Run("move Truck -1000 2 90", "frames 1");
		Assert.False((bool)Field(bumper, "isCollideEnter"));
	}

	[Fact]
	public void TheCharacterGreetsOnlyTheTruckAndWalksAfterThreeAndAHalfSeconds()
	{
		Start("Level1");
		var walker = Get<CharacterMovement>("Character");
		// Earlier output is cleared, so only the greetings after driving up are counted.
		printed.Clear();
		Run("move Truck -1050 2 0", "wait 3.3");
		// The greeting line is expected exactly twice.
		Assert.Equal(2, printed.Count(l => l == "MY NAME IS SLIM SHADY"));
		Assert.False((bool)Field(walker, "checkforwalk"));
		// 3.3 + 0.3 = 3.6 seconds, just past three and a half.
		Run("wait 0.3");
		Assert.True((bool)Field(walker, "checkforwalk"));
	}
}
