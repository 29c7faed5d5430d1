/*
 * Drives whole levels to their end panel through the Play helpers and checks the results: the
 * stars and best time saved for each level, the rate prompt and its countdown, the share, next,
 * replay and back buttons, the sounds, the ads, and the buy buttons on the menu. Each test starts
 * from emptied saved settings and a fresh game start.
 */
using UnityEngine;
using Xunit;

public class EndTests : Play
{
	[Fact]
	public void EndPanelShowsStarsBestTimeAndTheRatePrompt()
	{
		Level(5);
		Turns("Cube1 up", "Cube4 left");
		Do("wait 3");
		// The last argument is the precision, so 0.5 is compared to one decimal place.
		Assert.Equal(0.5f, Find("endPanel").guiTexture.color.a, 1);
		Assert.NotNull(Find("nextLvl").GetComponent<guiTextureButton>());
		Assert.NotNull(Find("star3"));
		// The level's saved record is comma separated: field 3 holds the best time in seconds and
		// field 4 the stars. The label shows that time as 00:ss, but never below 00:01.
		string[] record = PlayerPrefs.GetString("5").Split(',');
		Assert.Equal("3", record[4]);
		Assert.Equal(string.Format("Best time 00:{0:00}", System.Math.Max(1, int.Parse(record[3]))), Find("recordTime").GetComponent<TextMesh>().text);
		Assert.NotNull(Find("rateApp"));

		Do("click no");
		Assert.Null(Find("rateApp"));
		// Declining closes the prompt and stores 3. The second win at 381 lowers the value to 2
		// without showing the prompt again.
		Assert.Equal(3, PlayerPrefs.GetInt("ShowRateApp"));
		Do("click replayButton", "wait 0.2");
		Turns("Cube1 up", "Cube4 left");
		Do("wait 3");
		Assert.Null(Find("rateApp"));
		Assert.Equal(2, PlayerPrefs.GetInt("ShowRateApp"));
	}

	[Fact]
	public void EndPanelButtonsShareGoOnReplayAndGoBack()
	{
		Level(1);
		Turns("Cube1 up");
		Do("wait 3", "click faceBook");
		Assert.Contains("share: Train your brain! Download The Gravity! | Join it!", Output);
		Do("click nextLvl", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		// Moving on to the next level stores level 2 and clears the end flag.
		Assert.False(RotateOnSide.endOfGame);

		// Clicking showEnd ends the level without a win. Replay then keeps level 2 and rebuilds
		// its two cubes.
		Do("click showEnd", "wait 3", "click replayButton", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.False(RotateOnSide.endOfGame);
		Assert.Equal(2, Count("cube"));

		Do("click showEnd", "wait 3", "click backButton", "wait 0.1");
		Assert.Equal("menu", Engine.sceneName);
		Assert.NotNull(Find("10"));
		Assert.Contains("ad: shown", Output);
	}

	[Fact]
	public void SoundsPlayForTurnsWinAndButtonsAndTheMusicStops()
	{
		Do("click start");
		Assert.Contains("sound: fromMenu", Output);
		Level(1);
		Turns("Cube1 up");
		Assert.Contains("sound: rotate", Output);
		// The music stop is printed before the win sound.
		Assert.True(Output.IndexOf("music: stopped") < Output.IndexOf("sound: win"));
		Do("wait 3", "click nextLvl");
		Assert.Contains("sound: gameButtons", Output);
	}

	[Fact]
	public void AdsAreOffOnSomeLevelsAndBuyButtonsUnlockOrOpenTheShop()
	{
		Level(15);
		// On level 15, calling ShowAds directly prints no ad, while going back to the menu at 425
		// does print one.
		AdvertisementHandler.ShowAds();
		Assert.DoesNotContain("ad: shown", Output);
		Do("click showEnd", "wait 3", "click backButton", "wait 0.1");
		Assert.Contains("ad: shown", Output);

		Assert.False(Find("11").GetComponent<guiTextureButton>()._canTouch);
		// Buying Earth makes level 11 touchable and prints a share line. Buying Snow opens the
		// store page of the paid game instead.
		Do("click buyEarth");
		Assert.True(Find("11").GetComponent<guiTextureButton>()._canTouch);
		Assert.Contains("share: ", Output);
		Do("click toSnow", "click buySnow");
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.thegravitypaid", Output);

		// After a restart, the unlock is still there, so the Earth screen no longer offers its buy
		// button.
		Game.Start();
		Do("click start", "click toEarth", "wait 0.03");
		Assert.Null(Find("buyEarth"));
	}
}
