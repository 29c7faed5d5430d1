/*
 * Checks the menu: the records seeded at first start, the button layout, the restoring of a saved
 * screen, the navigation between world screens, the volume buttons, the greying of locked levels,
 * and a level button loading its level scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstStartSeedsRecordsLaysOutAndRestoresTheSavedScreen()
	{
		Assert.Equal("120,80,40,40,0", PlayerPrefs.GetString("1"));
		Assert.Equal(300, Find("start").guiTexture.GetScreenRect().width, 1);

		// With menu set to 1, a restart opens the level screen instead of the start screen and
		// resets the flag to 0. It keeps the level 2 record, whose button gets 2 children for its
		// 2 stars, while level 1 has none.
		PlayerPrefs.SetString("2", "180,120,60,60,2");
		PlayerPrefs.SetInt("menu", 1);
		Game.Start();
		Assert.Equal("180,120,60,60,2", PlayerPrefs.GetString("2"));
		Assert.Equal(2, Find("2").transform.childCount);
		Assert.Equal(0, Find("1").transform.childCount);
		Assert.Null(Find("start"));
		Assert.Equal(0, PlayerPrefs.GetInt("menu"));
	}

	[Fact]
	public void NavigationButtonsOpenEachScreenAndExitQuits()
	{
		Do("click start");
		Assert.NotNull(Find("10"));
		Do("click toEarth");
		Assert.NotNull(Find("20"));
		Do("click toSnow");
		Assert.NotNull(Find("30"));
		Do("click toWait");
		Assert.NotNull(Find("waitForUpdates"));
		// Going back and pressing start again reopens the last world shown, which is Snow's screen
		// "30".
		Do("click back", "click start");
		Assert.NotNull(Find("30"));
		Do("click back", "click exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void VolumeButtonsSetKeepAndShowTheVolume()
	{
		Do("click options", "click v60");
		Assert.Equal(0.6f, AudioListener.volume);
		// Button v20 stores a volume of 0.
		Do("click v20");
		Assert.Equal(0f, PlayerPrefs.GetFloat("volume"));
		Do("click v40");

		// After a restart, the saved 0.4 is restored. Its button shows dark grey, and the other
		// buttons are half transparent.
		Game.Start();
		Assert.Equal(0.4f, AudioListener.volume);
		Do("click options");
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), Find("v40").guiTexture.color);
		Assert.Equal(0.5f, Find("v60").guiTexture.color.a);
	}

	[Fact]
	public void LevelsAboveTheirWorldsProgressAreGreyAndDoNothing()
	{
		// Progress of 11 in Earth unlocks only level 11 there. With no other progress saved,
		// Lava's level 2 is shown at alpha 0.2 and a click on it stays in the menu, and Snow's
		// level 21 is locked.
		PlayerPrefs.SetInt("curentEarth", 11);
		Game.Start();
		Do("click start", "wait 0.03");
		Assert.Equal(0.2f, Find("2").guiTexture.color.a);
		Do("click 2");
		Assert.Equal("menu", Engine.sceneName);
		Do("click toEarth", "wait 0.03");
		Assert.True(Find("11").GetComponent<guiTextureButton>()._canTouch);
		Assert.False(Find("12").GetComponent<guiTextureButton>()._canTouch);
		Do("click toSnow", "wait 0.03");
		Assert.False(Find("21").GetComponent<guiTextureButton>()._canTouch);
	}

	[Fact]
	public void LevelButtonLoadsItsLevelFile()
	{
		// The level button stores level 1 and loads the Levels scene with its 2 cubes.
		Do("click start", "click 1", "wait 0.1");
		Assert.Equal("Levels", Engine.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2, Count("cube"));
	}
}
