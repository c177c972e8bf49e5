/*
 * Starts the main menu scene through the harness and checks what its scripts print, store in the
 * prefs and draw. It covers the start-up music, ads and prefs, the rate-us dialogue and its two
 * answers, the Play, settings, music and other buttons, and the back key. Several asserts compare
 * the printed lines as an exact list, so an extra or reordered print breaks them.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Harness
{
	[Fact]
	public void StartSetsThePrefsPlaysMusicAndLoadsAds()
	{
		Start("MainMenuScene", "MainMenuReturn=1");
		Assert.Contains("MainMenu plays Menubackground in a loop", printed);
		Assert.Contains("Ad networks loaded", printed);
		Assert.Contains("LeadBolt: ad requested", printed);
		// The -1 default makes a missing key fail instead of passing as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("MainMenuReturn", -1));
		for (int i = 0; i < 4; i++) Assert.Equal(1, PlayerPrefs.GetInt("car" + i));
		// Reading the file rather than PlayerPrefs checks that the menu also saved, since Save
		// writes each int as a key=value line.
		Assert.Contains("ads=1", File.ReadAllLines(prefsFile));
		Assert.False(Drawn("Rate us"));
	}

	[Fact]
	public void RateUsComesOnItsTurnAndSureOpensTheStoreWhileLaterOnlyCloses()
	{
		Start("MainMenuScene", "rateus=2");
		Assert.True(Drawn("Rate us"));
		// Showing the dialogue resets rateus from 2 to 0, and the -5 default again catches a
		// missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("rateus", -5));
		Run("click 320 400", "frames 1");
		Assert.Contains("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, printed);
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		Assert.False(Drawn("Rate us"));

		Start("MainMenuScene", "rateus=2");
		printed.Clear();
		Run("click 520 400", "frames 1");
		// Later must print only the click sound, with no OpenURL and no other line.
		Assert.Equal(new[] { "MainMenu plays once touch" }, printed);
		Assert.False(Drawn("Rate us"));
	}

	[Fact]
	public void PlayLeadsToCarSelection()
	{
		Start("MainMenuScene");
		Run("tap PlayButton");
		Assert.Contains("LoadLevel Car Selection Scene", printed);
		Assert.Equal("Car Selection Scene", Engine.scene);
	}

	[Fact]
	public void DrivingStyleIsChosenInTheSettings()
	{
		Start("MainMenuScene");
		Run("tap settings");
		Assert.True(Find("drivingstyle").activeSelf);
		Run("tap tilt");
		Assert.Equal(1, PlayerPrefs.GetInt("steering"));
		Assert.False(Find("drivingstyle").activeSelf);
		Run("tap settings", "tap steering");
		Assert.Equal(0, PlayerPrefs.GetInt("steering"));
	}

	[Fact]
	public void MusicButtonMutesAndUnmutes()
	{
		Start("MainMenuScene");
		var music = Get<AudioSource>("MainMenu");
		Run("tap MusicButton");
		Assert.Equal(0, music.volume);
		// The sprite name is the opposite of the state: volume 0 goes with music_on, and volume 1
		// with music_off.
		Assert.Equal("music_on", Get<SpriteRenderer>("MusicButton").sprite.name);
		Run("tap MusicButton");
		Assert.Equal(1, music.volume);
		Assert.Equal("music_off", Get<SpriteRenderer>("MusicButton").sprite.name);
	}

	[Fact]
	public void MenuButtonsClickAndMoreAppsOpensItsPage()
	{
		Start("MainMenuScene");
		printed.Clear();
		Run("tap MoreButton", "tap FeedbackButton", "tap TopappsButton", "tap LeaderBoard");
		var click = "MainMenu plays once touch";
		Assert.Equal(new[] { click, "OpenURL " + AdNetworkID_Android.MORE_APPS_URL, click, click, click }, printed);
	}

	[Fact]
	public void BackKeyQuitsOnAndroidOnly()
	{
		Start("MainMenuScene");
		Run("key Escape");
		Assert.DoesNotContain("Quit", printed);
		Run("platform Android", "key Escape");
		Assert.Contains("Quit", printed);
	}
}
