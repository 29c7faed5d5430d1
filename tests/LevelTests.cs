/*
 * Checks how levels are built from their files or at random, and how they then play: cube counts,
 * theme, record and tutorial, swipes that turn cubes and use up turns, the preview clone, the
 * counters and clock, the spinning gates and the sprites' screen layout. A modified copy of level
 * 3 also tests the level file format under a decimal comma culture.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelBuildsItsCubesThemeRecordDecorAndSelection()
	{
		Level(24);
		Assert.Equal(12, Count("cube"));
		Assert.Equal(1f, Find("turnsText").renderer.material.color.b);
		// 02:40 is 160 seconds written as minutes and seconds.
		Assert.Equal("Best time 02:40", Find("recordTime").GetComponent<TextMesh>().text);
		Assert.NotNull(Find("asteroides12a(Clone)"));
		Assert.NotNull(Find("snowBackground"));
		Assert.Null(Find("lavaBackground"));
		Assert.NotNull(Find("clone"));
		Assert.Null(Find("Tutorial(Clone)"));

		Level(30);
		// Level 30 fills 16 places with 15 cubes: Cube4 is absent and Cube15 carries a RotateVrot.
		Assert.NotNull(Find("Cube15").GetComponent<RotateVrot>());
		Assert.Null(Find("Cube4"));
		Assert.Equal(15, Count("cube"));

		// Level 3 with T faces of type 7 and a replacement line, read under a decimal comma.
		string levels = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels");
		// The copied file turns the line starting "22,4," into "23,7," and appends a line giving
		// cube 4 a vrotCube, which is checked at 476.
		File.WriteAllText(Path.Combine(levels, "lvl31.txt"), File.ReadAllText(Path.Combine(levels, "lvl3.txt")).Replace("\n22,4,", "\n23,7,") + "4,vrotCube\n");
		// This record makes level 31 show a best time like a stored level.
		PlayerPrefs.SetString("31", "240,180,120,120,0");
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Level(31);
		// The culture is reset right after loading, so only the reading of the level runs under
		// the comma culture. The position of -1.2 at 474 shows the numbers were still parsed
		// correctly.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal(-1.2f, Find("startFlow").transform.position.x, 3);
		Assert.Equal(0f, Find("Cube1").transform.FindChild("1").localEulerAngles.z);
		Assert.NotNull(Find("Cube4").GetComponent<RotateVrot>());
	}

	[Fact]
	public void NegativeLevelBuildsARandomField()
	{
		Level(-16);
		Assert.Equal(16, Count("cube"));
		// A random field of 16 cubes has no saved record, so its label stays empty.
		Assert.Equal("", Find("recordTime").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SwipeTurnsTheCubeUsesATurnAndRemovesItsFlows()
	{
		Level(7);
		Assert.Equal("1", Find("Cube2").GetComponent<RotateOnSide>().faceSide.name);
		// One quarter turn up moves the facing side from "1" to "4" and sets x to 90 degrees. A
		// second turn removes the one flow that the first turn made.
		Turns("Cube2 up");
		Assert.Equal("4", Find("Cube2").GetComponent<RotateOnSide>().faceSide.name);
		Assert.Equal(90, Mathf.RoundToInt(Find("Cube2").transform.eulerAngles.x));
		Assert.Equal(7, turns.count);
		Assert.Equal(1, Count("newFlow"));
		Turns("Cube2 up");
		Assert.Equal(0, Count("newFlow"));
		// Clicking a cube copies its rotation to the preview clone.
		Do("click Cube2");
		Assert.Equal(Find("Cube2").transform.rotation, Find("clone").transform.rotation);
	}

	[Fact]
	public void PreviewTurnsUnderTheMouseAndReturnCubeResetsIt()
	{
		Level(3);
		Quaternion cube = Find("Cube1").transform.rotation;
		// Swiping the clone turns only the preview. Clicking returnCube restores the cube's
		// rotation.
		Do("swipe clone right");
		Assert.NotEqual(cube, Find("clone").transform.rotation);
		Do("click returnCube");
		Assert.Equal(cube, Find("clone").transform.rotation);
	}

	[Fact]
	public void TutorialClosesInTurnHintsAtTurnsAndSpeaksTheLanguage()
	{
		// Under a German UI culture, the tutorial hint is in German.
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		Level(1);
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		TutorialNew tutorial = Find("Tutorial(Clone)").GetComponent<TutorialNew>();
		Assert.Equal("Paßt auf den Zähler der Gänge auf.", tutorial.textForTurns.GetComponent<TextMesh>().text);
		// Each click on close removes one page, and after the second page the close button is gone
		// too.
		Do("click close");
		Assert.Null(Find("pl1"));
		Assert.NotNull(Find("pl2"));
		Do("click close");
		Assert.Null(Find("pl2"));
		Assert.Null(Find("close"));

		// Level 1 has 5 turns. After 2 turns, 3 are left and no hint shows. After the third turn,
		// 2 are left and the turns hint appears.
		Turns("Cube2 up", "Cube2 up");
		Assert.Null(Find("turnsTut"));
		Turns("Cube2 up");
		Assert.NotNull(Find("turnsTut"));
	}

	[Fact]
	public void CounterShowsTurnsLeftAndTheClockStopsAtTheEnd()
	{
		Level(1);
		Do("wait 2");
		Assert.Equal("5", Find("turnsText").GetComponent<TextMesh>().text);
		Assert.Equal("00:02", Find("timeText").GetComponent<TextMesh>().text);
		Turns("Cube1 up");
		// The clock shows 00:02 after 2 seconds. It stops at the win, about 3.2 seconds in, so it
		// shows 00:03 instead of running on to 00:06.
		Do("wait 3");
		Assert.Equal("4", Find("turnsText").GetComponent<TextMesh>().text);
		Assert.Equal("00:03", Find("timeText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void GatesSpinAndSpritesAreLaidOutOnTheScreen()
	{
		Level(1);
		float before = Find("vrot").transform.localEulerAngles.z;
		Do("wait 0.5");
		// Adding 360 and taking the remainder handles the angle wrapping past 360. A change of 105
		// to 125 degrees in 0.5 seconds is about 230 degrees a second.
		Assert.InRange((Find("vrot").transform.localEulerAngles.z - before + 360) % 360, 105, 125);

		Do("click showEnd");
		Rect panel = Find("endPanel").guiTexture.GetScreenRect();
		// On the 1280 by 720 screen, the panel is centred at x 640. The returnCube sprite starts
		// at 2% of the width, which is 25.6.
		Assert.Equal(640, panel.x + panel.width / 2, 1);
		Assert.Equal(0.02f * 1280, Find("returnCube").guiTexture.GetScreenRect().x, 1);
		Do("wait 3");
	}
}
