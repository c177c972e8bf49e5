/*
 * Drives the level selection and instruction scenes by taps and clicks and checks the results.
 * Lock icons follow the levels pref, and a locked picture opens a dialogue that stays until its OK
 * is tapped. An unlocked picture loads Level1, Back returns to the main menu, and Buy unlocks all
 * 21 levels only once the store answers paid.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : Harness
{
	[Fact]
	public void UnlockedLevelLoadsAndALockedOneShowsTheDialogueUntilDismissed()
	{
		Start("LevelSelectionScene", "levels=3");
		Assert.False(Find("Lock3").activeSelf);
		Assert.True(Find("Lock4").activeSelf && Find("Lock21").activeSelf);
		Run("tap LevelPicture4");
		Assert.True(Find("LevelLockedDialogue").activeSelf);
		Run("tap LevelLockedOk");
		Assert.False(Find("LevelLockedDialogue").activeSelf);
		Assert.Equal("LevelSelectionScene", Engine.scene);
		Run("tap LevelPicture3");
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
		Assert.Equal("Level1", Engine.scene);
	}

	[Fact]
	public void AFirstVisitOpensLevelOneAndBackReturnsToTheMenu()
	{
		Start("LevelSelectionScene");
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Assert.True(Find("Lock2").activeSelf);
		Run("tap BackButton");
		Assert.Equal("MainMenuScene", Engine.scene);
	}

	[Fact]
	public void BuyingAllLevelsUnlocksThemOnlyWhenPaid()
	{
		Start("LevelSelectionScene");
		Run("tap BuyButton");
		Assert.Contains("Store: purchase heavy_truck_driver_unlock_levels not paid", printed);
		Assert.True(Find("Lock2").activeSelf);
		StoreScript.AnswerPaidForTest(true);
		Run("tap BuyButton");
		Assert.Equal(21, PlayerPrefs.GetInt("levels"));
		Assert.False(Find("Lock21").activeSelf);
		Assert.False(Find("BuyButton").activeSelf);
		// A fresh start with all 21 levels already unlocked must hide the buy button from the
		// outset, not only after a purchase.
		Start("LevelSelectionScene", "levels=21");
		Assert.False(Find("BuyButton").activeSelf);
	}

	[Fact]
	public void TappingTheInstructionsGoesToCarSelection()
	{
		Start("InstructionScene");
		Run("click 10 10");
		Assert.Equal("Car Selection Scene", Engine.scene);
	}
}
