using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the player does, with its own saved progress, and reads what it prints.
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-tests.prefs"));
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Game.Start();
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Output { get { return output.ToString(); } }

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Assert.True(Game.Command(command.Split(' ')), command);
	}

	// Opens the stored level as its menu button does.
	protected static void Level(int level)
	{
		PlayerPrefs.SetInt("Level", level);
		Do("load Levels", "wait 0.2");
	}

	// Swipes such as "Cube1 up", each followed by the wait for the quarter turn and the path check.
	protected static void Turns(params string[] swipes)
	{
		foreach (string swipe in swipes) Do("swipe " + swipe, "wait 1.2");
	}

	protected static GameObject Find(string name) { return Engine.SceneObjects.LastOrDefault(o => o.name == name); }

	protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
}
