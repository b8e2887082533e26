/*
 * Loads the menu scene with chosen best scores and a chosen vehicle, then checks the star total
 * and colours, the locked and unlocked vehicle picker, the panel flow, the level load and the
 * outside links. Ad and link actions are checked through the text captured in Play.Output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static MainMenu Menu => Play.Find<MainMenu>("MainMenu");

	[Fact]
	public void M1_MenuOpensWithStarsFromSavedScoresAndTheSavedVehicle()
	{
		Play.Scene("Menu", ("TMBestScore0", 20f), ("TMBestScore1", 17f), ("TMBestScore2", 5f), ("Car", 1));
		// The expected totals fit bands of 20, 15 and 10 seconds for three, two and one stars: 20,
		// 17 and 5 give 3 + 2 + 0 = 5.
		Assert.Equal("Your Stars\n5", Menu.starsNumber.text);
		Assert.Equal(Color.yellow, Menu.levels[1].Star2.color);
		Assert.NotEqual(Color.yellow, Menu.levels[1].Star3.color);
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(Menu.cars, c => c.activeSelf));
		// Vehicle 1 is open with these 5 stars.
		Assert.True(Menu.continueButton.activeSelf);
		Assert.False(Menu.lockedButton.activeSelf);
		Assert.Contains("Ad: interstitial loaded", Play.Output.ToString());
	}

	[Theory]
	[InlineData(20f, 15f, 10f, 6, true)]
	[InlineData(19.99f, 14.99f, 9.99f, 3, false)]
	public void M1_StarBandsAndUnlockAtTheirBounds(float best0, float best1, float best2, int total, bool unlocked)
	{
		// The bands include their bounds. Exactly 20, 15 and 10 give 6 stars and unlock vehicle 2,
		// while values just under each bound drop one band apiece, to 3, and keep it locked.
		Play.Scene("Menu", ("TMBestScore0", best0), ("TMBestScore1", best1), ("TMBestScore2", best2), ("Car", 2));
		Assert.Equal("Your Stars\n" + total, Menu.starsNumber.text);
		Assert.Equal(unlocked, Menu.continueButton.activeSelf);
		Assert.Equal(!unlocked, Menu.lockedButton.activeSelf);
	}

	[Fact]
	public void M2_PanelsFollowPlayContinueAndBack()
	{
		Play.Scene("Menu");
		Menu.ClickPlayButton();
		Assert.True(Menu.panelCar.activeSelf);
		Assert.False(Menu.DownloadCanvas.activeSelf || Menu.panelMenu.activeSelf);
		Menu.ClickContinueButton();
		Assert.True(Menu.panelLevel.activeSelf);
		Assert.False(Menu.panelCar.activeSelf);
		Menu.ClickBackButton();
		Assert.True(Menu.panelMenu.activeSelf);
		Assert.False(Menu.panelLevel.activeSelf);
	}

	[Fact]
	public void M3_PickerStepsWithWrapAroundAndSavesTheChoice()
	{
		Play.Scene("Menu", ("TMBestScore0", 20f));
		Menu.ClickPlayButton();
		// With no saved Car, two Nexts go from vehicle 0 to the locked vehicle 2, and a third
		// wraps to 0. Two Prevs then wrap back through 2 to 1.
		Menu.ClickNextButton();
		Menu.ClickLockedButton();
		Menu.ClickNextButton();
		// Stepping away closes the info panel that the locked button opened.
		Assert.False(Menu.unlockInfoPanel.activeSelf);
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(Menu.cars, c => c.activeSelf));
		Assert.True(Menu.lockedButton.activeSelf);
		// The choice is saved even when the vehicle is locked.
		Assert.Equal(2, PlayerPrefs.GetInt("Car"));
		Menu.ClickNextButton();
		Assert.True(Menu.cars[0].activeSelf);
		Menu.ClickPrevButton();
		Menu.ClickPrevButton();
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(Menu.cars, c => c.activeSelf));
		Assert.True(Menu.continueButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Car"));
	}

	[Fact]
	public void M4_LockedButtonTogglesTheUnlockInfo()
	{
		Play.Scene("Menu", ("Car", 2));
		Menu.ClickLockedButton();
		Assert.True(Menu.unlockInfoPanel.activeSelf);
		Assert.Equal("Collect 6 STARS\nto unlock this vehicle.", Play.Find<Text>("UnlockInfoText").text);
		Menu.ClickLockedButton();
		Assert.False(Menu.unlockInfoPanel.activeSelf);
	}

	[Fact]
	public void M5_LevelButtonShowsTheAdAndLoadsTheLevel()
	{
		Play.Scene("Menu");
		Menu.ClickLevelButton(2);
		Assert.True(Menu.panelLoading.activeSelf);
		Assert.Contains("Ad: interstitial shown", Play.Output.ToString());
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		// The level loads after two frames, in TimeMode with the saved level 2.
		Engine.Frames(2);
		Assert.Equal("TimeMode", Engine.sceneName);
		Assert.Equal("LEVEL 2", Play.UI.currentLevelText.text);
	}

	[Fact]
	public void M6_RateMoreAndExit()
	{
		Play.Scene("Menu");
		Menu.ClickRateButton();
		Menu.ClickMoreButton();
		Menu.ClickExitButton();
		// The carriage returns are removed so that the three lines in order still match where
		// lines end in \r\n.
		Assert.Contains("Open URL: market://details?id=com.example.airplanes\nOpen URL: market://search?q=pub:Example Games\nQuit",
			Play.Output.ToString().Replace("\r", ""));
	}
}
