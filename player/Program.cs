// The start: does the engine's part (scenes, frames, input) and takes typed commands, one a line:
// click NAME, swipe NAME up|down|left|right, wait SECONDS, load SCENE, show, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Commands drive the game only by setting Engine's static input fields and calling Engine.Frame.
/// Each Frame runs Start and then Update on the active behaviours, so every frame that a command
/// runs is a full game step.
/// </summary>
public static class Game
{
	public static void Main()
	{
		// Start has to come first: Run sends its commands to whatever scene Start loaded.
		Start();
		Run(Console.In);
	}

	public static void Start()
	{
		Scenes.Register();
		Engine.quit = false;
		// LoadScene builds the menu and runs Awake. The Frame after it runs Start and the first
		// Update, so the menu is set up before the first command is read.
		Engine.LoadScene("menu");
		Engine.Frame();
	}

	public static void Run(TextReader input)
	{
		string line;
		// The loop ends when a script sets Engine.quit, when input runs out, or on a quit line.
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			// Only spaces separate words, so a tab stays inside a word and that command will not
			// match.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			// Command is false for an unknown word, a wrong word count, a bad number or a bad
			// swipe direction.
			if (!Command(words)) Console.WriteLine("unknown command: " + line);
		}
	}

	public static bool Command(params string[] words)
	{
		float seconds;
		switch (words[0])
		{
			// Click itself is always true, so a false result here only means the word count was
			// wrong.
			case "click": return words.Length == 2 && Click(words[1]);
			case "swipe": return words.Length == 3 && Swipe(words[1], words[2]);
			case "wait":
				// The invariant culture makes "0.5" parse with a dot whatever the machine's locale
				// is.
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return false;
				Wait(seconds);
				return true;
			case "load":
				if (words.Length != 2) return false;
				Engine.LoadScene(words[1]);
				Engine.Frame();
				return true;
			case "show":
				Show();
				return true;
		}
		return false;
	}

	public static void Wait(float seconds)
	{
		// Wait counts time in steps of frameTime. With the default 1/30, "wait 0.05" runs two
		// frames: t = 0 and t ≈ 0.033 are below 0.05, and t ≈ 0.067 is not. A value of zero or
		// less runs no frame.
		for (float t = 0; t < seconds && !Engine.quit; t += Engine.frameTime) Engine.Frame();
	}

	// The centre of the object's GUITexture, else its point on screen.
	static bool Locate(string name, out Vector3 point)
	{
		// Only objects that are active in the hierarchy are searched. A same-named object that has
		// a GUITexture wins over one that has none, and among several the last one in
		// SceneObjects' order is taken.
		GameObject found = Engine.SceneObjects.LastOrDefault(o => o.name == name && o.guiTexture) ?? Engine.SceneObjects.LastOrDefault(o => o.name == name);
		point = Vector3.zero;
		if (!found)
		{
			Console.WriteLine("no active object named " + name);
			return false;
		}
		if (found.guiTexture)
		{
			Rect r = found.guiTexture.GetScreenRect();
			// A rect of (100, 200, 300x300) gives the point (250, 350).
			point = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		}
		else point = UnityEngine.Camera.main.WorldToScreenPoint(found.transform.position);
		return true;
	}

	public static bool Click(string name)
	{
		Vector3 point;
		// Locate has already printed why it failed, so this returns true and Run does not add
		// "unknown command".
		if (!Locate(name, out point)) return true;
		Press(point);
		// A click takes two frames: one with mouseDown set, then one with mouseUp set.
		Release();
		return true;
	}

	// Press on the object, move 60 pixels that way over three frames, release.
	public static bool Swipe(string name, string direction)
	{
		Vector3 step;
		switch (direction)
		{
			case "up": step = new Vector3(0, 20, 0); break;
			case "down": step = new Vector3(0, -20, 0); break;
			case "left": step = new Vector3(-20, 0, 0); break;
			case "right": step = new Vector3(20, 0, 0); break;
			// An unknown direction returns before Locate, so no frame runs.
			default: return false;
		}
		Vector3 point;
		if (!Locate(name, out point)) return true;
		Press(point);
		for (int i = 0; i < 3; i++)
		{
			// Each step starts from the position that Press set. For "up" from (x, y), the three
			// frames see y+20, y+40 and y+60.
			Engine.mousePosition = Engine.mousePosition + step;
			Engine.Frame();
		}
		Release();
		return true;
	}

	static void Press(Vector3 point)
	{
		Engine.mousePosition = point;
		// Frame clears mouseDown after Update, so scripts see it for exactly one frame.
		Engine.mouseDown = true;
		Engine.Frame();
	}

	static void Release()
	{
		// The release happens wherever the mouse was left; the position is not reset.
		Engine.mouseUp = true;
		Engine.Frame();
	}

	// What is on screen: sprites with their rect and alpha, texts, each cube with its front face,
	// the preview's rotation and the gates' spin.
	public static void Show()
	{
		foreach (GameObject o in Engine.SceneObjects)
		{
			// Sprites whose GUITexture is disabled are left out.
			if (o.guiTexture && o.guiTexture.enabled)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sprite {0} {1} alpha {2:0.00}", o.name, o.guiTexture.GetScreenRect(), o.guiTexture.color.a));
			if (o.GetComponent<TextMesh>())
				Console.WriteLine("text " + o.name + ": " + o.GetComponent<TextMesh>().text);
			if (o.CompareTag("cube") && o.GetComponent<RotateOnSide>().faceSide)
			{
				Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(o.transform.position);
				GameObject face = o.GetComponent<RotateOnSide>().faceSide;
				// The cube's screen place is rounded to whole pixels, and the face angle is its
				// world z Euler angle.
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "cube {0} at ({1:0}, {2:0}) front face {3} at {4:0} degrees", o.name, p.x, p.y, face.name, face.transform.eulerAngles.z));
			}
			if (o.name == "clone")
			{
				Vector3 turn = o.transform.eulerAngles;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "preview clone turned ({0:0}, {1:0}, {2:0})", turn.x, turn.y, turn.z));
			}
			// Gates are found by name, and their spin is the local z angle of the "vrot" child.
			if ((o.name == "startFlow" || o.name == "finishFlow") && o.transform.FindChild("vrot"))
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "gate {0} spun {1:0} degrees", o.name, o.transform.FindChild("vrot").localEulerAngles.z));
		}
	}
}
