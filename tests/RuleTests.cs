/*
 * Checks the rules of play: each grid size is won only by its full solution, running out of turns
 * loses, wins move the saved world progress on, stars follow the time and never drop, and a cube
 * turned back to its start restores its face type.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	// One level of each grid: 2, 4, 6 and 9 cubes in cheker, 12 and 16 (with replacements) in Check9more.
	[Theory]
	[InlineData(1, "Cube1 up")]
	[InlineData(3, "Cube1 up", "Cube4 left")]
	[InlineData(7, "Cube2 up", "Cube5 down")]
	[InlineData(16, "Cube1 up", "Cube5 right")]
	[InlineData(24, "Cube2 up", "Cube11 down")]
	[InlineData(30, "Cube1 up", "Cube10 left")]
	public void EachGridIsWonByItsSolutionAndNotBefore(int level, params string[] swipes)
	{
		Level(level);
		// The end flag stays false before each swipe and is set only by the last one. The wait at
		// 717 lets the end sequence finish.
		foreach (string swipe in swipes)
		{
			Assert.False(RotateOnSide.endOfGame);
			Turns(swipe);
		}
		Assert.True(RotateOnSide.endOfGame);
		Assert.True(endGameScript.win);
		Assert.NotEqual(0, Count("newFlow"));
		Do("wait 3");
	}

	[Fact]
	public void RunningOutOfTurnsLosesWithTheLossLook()
	{
		Level(1);
		// Five turns that solve nothing use all 5 turns of level 1, which ends it as a loss: no
		// stars, no buttons for sharing or the next level, and neither the record nor the Lava
		// progress changes.
		for (int i = 0; i < 5; i++) Turns("Cube2 up");
		Assert.True(RotateOnSide.endOfGame);
		Assert.False(endGameScript.win);
		Assert.Contains("sound: lose", Output);
		Do("wait 3");
		Assert.Null(Find("record"));
		Assert.Null(Find("faceBook"));
		Assert.Null(Find("nextLvl"));
		Assert.Null(Find("star1"));
		Assert.Equal("120,80,40,40,0", PlayerPrefs.GetString("1"));
		Assert.Equal(1, PlayerPrefs.GetInt("curentLava"));
	}

	[Fact]
	public void WinsUnlockOnlyTheNextLevelAndLevelTenOpensEarthButTwentyNotSnow()
	{
		PlayerPrefs.SetInt("curentLava", 10);
		Level(10);
		// Winning level 10 with progress at 10 raises both Lava and Earth to 11. Level 10 shows no
		// next-level button.
		Turns("Cube2 up", "Cube5 down");
		Do("wait 3");
		Assert.Equal(11, PlayerPrefs.GetInt("curentLava"));
		Assert.Equal(11, PlayerPrefs.GetInt("curentEarth"));
		Assert.Null(Find("nextLvl"));

		// Winning level 3 again leaves the progress at 11.
		Level(3);
		Turns("Cube1 up", "Cube4 left");
		Do("wait 3");
		Assert.Equal(11, PlayerPrefs.GetInt("curentLava"));

		PlayerPrefs.SetInt("curentEarth", 20);
		// Winning level 20 leaves Earth at 20 and opens no Snow progress.
		Level(20);
		Turns("Cube1 up", "Cube5 right");
		Do("wait 3");
		Assert.Equal(20, PlayerPrefs.GetInt("curentEarth"));
		Assert.Equal(0, PlayerPrefs.GetInt("curentSnow"));
	}

	[Fact]
	public void StarsFollowTheTimeAndOnlyRise()
	{
		// With limits of 5, 3 and 1 seconds and a best time of 1, a win taking about 1.4 seconds
		// earns two stars, sets no record and saves 2 stars.
		PlayerPrefs.SetString("1", "5,3,1,1,0");
		Level(1);
		Turns("Cube1 up");
		Do("wait 3");
		Assert.NotNull(Find("star2"));
		Assert.Null(Find("star3"));
		Assert.Null(Find("record"));
		Assert.Equal("5,3,1,1,2", PlayerPrefs.GetString("1"));

		Level(1);
		// A win of over 5 seconds earns no star, and the saved stars stay at 2.
		Do("wait 5");
		Turns("Cube1 up");
		Do("wait 3");
		Assert.Null(Find("star1"));
		Assert.Equal("5,3,1,1,2", PlayerPrefs.GetString("1"));

		// A random level has no save: its first end is a record under the default limits.
		Level(-6);
		Do("wait 61", "click showEnd", "wait 3");
		// The saved 61 seconds lies over the 60 second limit but within 120, so it gives two
		// stars.
		Assert.Equal("180,120,60,61,2", PlayerPrefs.GetString("-6"));
		Assert.NotNull(Find("backButton").GetComponent<guiTextureButton>());
	}

	[Fact]
	public void AFaceBackAtItsStartTakesTheTypeOfItsAngle()
	{
		Level(24);
		// Six turns bring Cube2 back to its start orientation, and its first face then has type 1.
		Turns("Cube2 up", "Cube2 left", "Cube2 down", "Cube2 up", "Cube2 right", "Cube2 down");
		Assert.Equal(1, Find("Cube2").GetComponent<CubeInfo>().typePlane[0]);
	}
}
