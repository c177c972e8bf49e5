/*
 * Checks the main menu's buttons by holding and releasing the mouse at their screen points: a
 * press shrinks a DialogButton and shows its pressed sprite, a release restores both, a disabled
 * button ignores presses, and the layout follows the screen size.
 */
using UnityEngine;
using Xunit;

public class ButtonTests : Harness
{
	[Fact]
	public void DialogButtonShrinksAndClicksWhenPressedAndRestoresOnRelease()
	{
		Start("MainMenuScene");
		var more = Find("MoreButton");
		Mouse(true, 240, 80);
		// Scenes.Button makes the button 80 wide, so a press is expected to take half a unit off.
		Assert.Equal(79.5f, more.transform.localScale.x);
		Assert.Equal("MoreButton_pressed", more.GetComponent<SpriteRenderer>().sprite.name);
		// The press also opens the more-apps address, which the engine prints as an OpenURL line.
		Assert.Contains("OpenURL " + AdNetworkID_Android.MORE_APPS_URL, printed);
		Mouse(false, 240, 80);
		Assert.Equal(80, more.transform.localScale.x);
		Assert.Equal("MoreButton", more.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void ADisabledDialogButtonNeitherClicksNorShrinks()
	{
		Start("MainMenuScene");
		Get<DialogButton>("MoreButton").SetDisable(true);
		Mouse(true, 240, 80);
		Assert.Equal(80, Find("MoreButton").transform.localScale.x);
		Assert.DoesNotContain(printed, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void DialogButtonsStretchAcrossAWiderScreen()
	{
		Start("MainMenuScene");
		Screen.width = 1920;
		Screen.height = 1080;
		Run("load MainMenuScene");
		var more = Find("MoreButton").transform;
		// 1620 is 1080 × 960 / 640, the width of the 960 × 640 design at a height of 1080; x then
		// stretches by 1920 / 1620, while y stays at 80.
		Assert.Equal(80 * 1920f / 1620, more.localScale.x, 3);
		Assert.Equal(240 * 1920f / 1620, more.position.x, 3);
		Assert.Equal(80, more.position.y);
	}

	[Fact]
	public void UtilsScaleDesignValuesToTheScreen()
	{
		Start("MainMenuScene");
		Screen.width = 1920;
		Screen.height = 1280;
		// 1920 / 960 and 1280 / 640 are both 2, so each design value doubles.
		Assert.Equal(960, Utils.getX(480));
		Assert.Equal(640, Utils.getY(320));
	}

	[Fact]
	public void DailogesbuttonShowsItsPressedSpriteOnlyWhileHeldOverIt()
	{
		Start("MainMenuScene");
		var render = Get<SpriteRenderer>("settings");
		Mouse(true, 840, 80);
		Assert.Equal("settings_pressed", render.sprite.name);
		Mouse(false, 840, 80);
		Assert.Equal("settings", render.sprite.name);
		// A press far from the button leaves its sprite unchanged.
		Mouse(true, 100, 600);
		Assert.Equal("settings", render.sprite.name);
	}
}
