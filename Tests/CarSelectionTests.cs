/*
 * Drives the truck selection screen through clicks at GUI points and reads back the drawn GUI
 * lines, the prefs and the prefs file. These tests cover browsing, unlocking with cash, buying in
 * the app, playing an owned truck, going back, checkCarUnlock and Timer.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CarSelectionTests : Harness
{
	[Fact]
	public void BrowsingShowsEachTrucksPriceLockAndGrowingBars()
	{
		Start("Car Selection Scene");
		Run("wait 2");
		// The steering bar grows over time; after two seconds on bus1 it is 96 wide.
		Assert.True(Drawn("Texture 67,433 96x10 bar_steering"));
		// "click 700 290" steps to the next truck, and "click 120 290" steps back, as the active
		// buses show.
		Run("click 700 290", "wait 2");
		Assert.True(Find("bus2").activeSelf);
		Assert.False(Find("bus1").activeSelf);
		// bus2 shows its price of 31000 and a lock, and its bar reaches 144.
		Assert.True(Drawn("Label 70,60 85x150 \" 31000\""));
		Assert.True(Drawn("64x64 lock"));
		Assert.True(Drawn("Texture 67,433 144x10 bar_steering"));
		Run("click 120 290", "frames 1");
		Assert.True(Find("bus1").activeSelf);
		Assert.False(Drawn("64x64 lock"));
	}

	[Fact]
	public void UnlockingWithCashSpendsItOrSaysThereIsTooLittle()
	{
		// Starts with 40000 cash, enough for bus2 at 31000 but too little for bus3 afterwards.
		Start("Car Selection Scene", "cash=40000");
		Run("click 700 290", "click 760 550", "frames 1");
		Assert.True(Drawn("Unlock this truck?"));
		// While the dialog is shown, the screen's own button at 740,530 is drawn disabled.
		Assert.True(Drawn("Button (disabled) 740,530"));
		// Dialog.Button places button i from x 300 + 200i to 460 + 200i, and y from 380 to 440;
		// 520,400 falls on index 1, "No", and 320,400 on index 0, "Yes".
		Run("click 520 400", "frames 1");
		Assert.False(Drawn("Unlock this truck?"));
		Assert.Equal(0, PlayerPrefs.GetInt("car2"));

		Run("click 760 550", "click 320 400");
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		// 40000 minus 31000 leaves 9000, and the change is saved to the prefs file.
		Assert.Contains("cash=9000", File.ReadAllLines(prefsFile));

		// bus3 costs more than the 9000 left, so "Yes" brings up the not-enough-cash dialog and
		// nothing is spent.
		Run("click 700 290", "click 760 550", "click 320 400", "frames 1");
		Assert.True(Drawn("Not enough cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Assert.Equal(9000, PlayerPrefs.GetInt("cash"));
		// The OK button sits at index 0, the same spot as "Yes".
		Run("click 320 400", "frames 1");
		Assert.False(Drawn("Not enough cash"));
	}

	[Fact]
	public void BuyingATruckInAppUnlocksItOnlyWhenPaid()
	{
		Start("Car Selection Scene");
		// Start hides the buy button; it is shown here to reach the purchase.
		Find("BuyButton").SetActive(true);
		// bus1 is selected here, and tapping buy sends no Store line.
		Run("tap BuyButton");
		Assert.DoesNotContain(printed, l => l.StartsWith("Store"));
		Run("click 700 290", "tap BuyButton");
		Assert.Contains("Store: purchase heavy_truck_driver_truck1 not paid", printed);
		Assert.Equal(0, PlayerPrefs.GetInt("car2"));
		// The store now answers "paid", so the next tap unlocks car2.
		StoreScript.AnswerPaidForTest(true);
		Run("tap BuyButton");
		Assert.Contains("Truck Purchased 2.", printed);
		Assert.Contains("Flurry event: Car Purchased", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
	}

	[Fact]
	public void PlayingAnOwnedTruckSavesItsStatsAndShowsTheTutorialTwice()
	{
		Start("Car Selection Scene", "car2=1");
		// car2=1 means bus2 is owned, so the button at 760,550 plays it instead of offering to
		// unlock it.
		Run("click 700 290", "click 760 550");
		Assert.Equal("InstructionScene", Engine.scene);
		var saved = File.ReadAllLines(prefsFile);
		foreach (var line in new[] { "selected_car=\"bus2\"", "trailer=1", "steer=23", "engine=32", "carscore=500", "fourwheeldrive=0" })
			Assert.Contains(line, saved);
		// The prefs count how many times the tutorial has been shown.
		Assert.Equal(2, PlayerPrefs.GetInt("instruction"));
		Run("load Car Selection Scene", "click 760 550");
		Assert.Equal("InstructionScene", Engine.scene);
		// After two showings, the tutorial is skipped and Level1 loads.
		Run("load Car Selection Scene", "click 760 550");
		Assert.Equal("Level1", Engine.scene);
	}

	[Fact]
	public void BackButtonAndEscapeReturnToTheMainMenu()
	{
		Start("Car Selection Scene");
		Run("click 350 560");
		Assert.Equal("MainMenuScene", Engine.scene);
		Start("Car Selection Scene");
		// Escape works as the back button does.
		Run("key Escape");
		Assert.Equal("MainMenuScene", Engine.scene);
	}

	[Fact]
	public void CheckCarUnlockOffersTheDearestAffordableLockedTruckAndClearsOldAnswers()
	{
		Start("Car Selection Scene");
		// 70000 cash and 1200 coins afford bus3; with 1199 coins the answer drops to bus2, so bus3
		// needs 1200 coins.
		Assert.Equal("bus3", CarSelectionSceneScript.checkCarUnlock(70000, 1200));
		Assert.Equal(70000, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
		Assert.Equal(1200, PlayerPrefs.GetInt("checkCarUnlock_Coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("checkCarUnlock_car"));
		Assert.Equal(28, PlayerPrefs.GetInt("checkCarUnlock_steer"));
		Assert.Equal("bus2", CarSelectionSceneScript.checkCarUnlock(70000, 1199));
		PlayerPrefs.SetInt("car2", 1);
		// With car2 owned and no coins, nothing is offered, and the stored answer is cleared.
		Assert.Equal("", CarSelectionSceneScript.checkCarUnlock(70000, 0));
		Assert.Equal("", PlayerPrefs.values["checkCarUnlock_Name"]);
		Assert.Equal(0, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
		Assert.Equal("", PlayerPrefs.values["checkCarUnlock_Coins"]);
	}

	[Fact]
	public void TimerToggleFiresOnceEachTimeItsDurationPasses()
	{
		Start("Car Selection Scene");
		var timer = Get<Timer>("Timer");
		timer.duration = 2;
		timer.reset();
		// 1.9 seconds is below the 2-second duration.
		Run("wait 1.9");
		Assert.False(timer.Toggle());
		Run("wait 0.2");
		// 0.2 more makes about 2.1 seconds, so Toggle returns true and resets, and a call straight
		// after returns false.
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Run("wait 2.1");
		Assert.True(timer.Toggle());
	}
}
