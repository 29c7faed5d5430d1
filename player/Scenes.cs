// The engine's part of the start: builds the two scenes and the prefabs with the objects and field
// values that the scripts look up or bind. Art is a blank placeholder. Places are set for a
// 1280x720 screen (spriteMy sizes are given for 3840x2160).
using UnityEngine;

/// <summary>
/// Engine.LoadScene calls each builder with its building flag set, so Awake runs only after the
/// whole scene exists. The prefabs are built once, in Register.
/// </summary>
public static class Scenes
{
	static readonly string[] planes = { "10", "11", "12", "13", "20", "21", "22", "23", "30", "31", "32", "33" };
	static readonly string[] asters = { "2", "4", "6", "6l", "9l", "9s", "12a", "12b", "12c", "12d", "16" };

	public static void Register()
	{
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("Levels", Levels);
		// RegisterPrefab calls its builder at once and removes the result from the scene objects,
		// so no prefab shows in SceneObjects.
		foreach (string plane in planes) Engine.RegisterPrefab("Planes/" + plane, () => new GameObject("plane"));
		foreach (string aster in asters) Engine.RegisterPrefab("asters/asteroides" + aster, () => new GameObject("asteroides" + aster));
		// The three flow names share one builder, but each call gives a separate object.
		foreach (string flow in new[] { "cubesConnect", "cubesConnect9", "cubesConnectSnow9" }) Engine.RegisterPrefab(flow, Flow);
		Engine.RegisterPrefab("vrotCube", () => Make("vrotCube", null).AddComponent<RotateVrot>().gameObject);
		Engine.RegisterPrefab("Tutorial", Tutorial);
		Engine.RegisterPrefab("rateApp", RateApp);
	}

	/// <summary>
	/// Without a parent the object stays at the root. The tag defaults to "Untagged".
	/// </summary>
	static GameObject Make(string name, GameObject parent, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static Texture2D Blank(int width, int height) { return new Texture2D(width, height) { name = "blank" }; }

	static Texture2D[] Blanks(int count)
	{
		Texture2D[] textures = new Texture2D[count];
		// Every texture is 300x300, whatever count is asked for.
		for (int i = 0; i < count; i++) textures[i] = Blank(300, 300);
		return textures;
	}

	static Material Blank() { return new Material(Shader.Find("Diffuse")); }

	static GameObject Sprite(string name, GameObject parent, int width, int height, float wp, float hp, bool centre = false)
	{
		// centre only chooses the tag "spritesCentr". setOnStart asks spriteMy to place the sprite
		// itself when it starts.
		GameObject o = Make(name, parent, centre ? "spritesCentr" : "Untagged");
		o.AddComponent<GUITexture>().texture = Blank(300, 300);
		spriteMy s = o.AddComponent<spriteMy>();
		s.width = width;
		s.height = height;
		s.sizeWPercent = wp;
		s.sizeHPercent = hp;
		s.setOnStart = true;
		return o;
	}

	static GameObject Button(string name, GameObject parent, int width, int height, float wp, float hp)
	{
		GameObject o = Sprite(name, parent, width, height, wp, hp);
		o.AddComponent<guiTextureButton>();
		return o;
	}

	/// <summary>
	/// Each screen gets its own "background" and "back". Because Locate only sees active objects,
	/// "click back" reaches the back button of whichever container is showing.
	/// </summary>
	static GameObject Container(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		Sprite("background", o, 3840, 2160, 0, 0);
		Button("back", o, 240, 180, 0.02f, 0.85f);
		return o;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void Music(string background)
	{
		// The background clip goes on the AudioSource. The other clips are named after their
		// fields, so the printed sound names match the play methods.
		GameObject o = Make("music", null);
		o.AddComponent<AudioSource>().clip = Clip(background);
		music m = o.AddComponent<music>();
		m.rotate = Clip("rotate");
		m.win = Clip("win");
		m.lose = Clip("lose");
		m.fromMenu = Clip("fromMenu");
		m.lvl = Clip("lvl");
		m.gameButtons = Clip("gameButtons");
	}

	static GameObject Camera()
	{
		// Camera.main looks the camera up by the tag "MainCamera", and Locate and Show depend on
		// it.
		GameObject o = Make("Main Camera", null, "MainCamera");
		o.AddComponent<Camera>();
		return o;
	}

	static void Menu()
	{
		GameObject cam = Camera();
		menu m = cam.AddComponent<menu>();
		// Every container hangs under the camera, so all of them go when the scene is replaced.
		m.menuContainer = Make("menuContainer", cam);
		Sprite("background", m.menuContainer, 3840, 2160, 0, 0);
		Button("start", m.menuContainer, 900, 240, 0.4f, 0.55f);
		Button("options", m.menuContainer, 900, 240, 0.4f, 0.4f);
		Button("exit", m.menuContainer, 900, 240, 0.4f, 0.25f);

		m.levels2Container = Container("levels2Container", cam);
		m.levelsContainer = Container("levelsContainer", cam);
		m.levelSnowContainer = Container("levelSnowContainer", cam);
		GameObject[] worlds = { m.levels2Container, m.levelsContainer, m.levelSnowContainer };
		// Levels 1-10 go in levels2Container, 11-20 in levelsContainer and 21-30 in
		// levelSnowContainer, five to a row. For level 17, (17-1)%5 = 1 gives x = 0.26, and
		// (17-1)%10 = 6 puts it in the lower row at 0.3.
		for (int level = 1; level <= 30; level++)
		{
			GameObject b = Button(level.ToString(), worlds[(level - 1) / 10], 300, 300, 0.1f + 0.16f * ((level - 1) % 5), (level - 1) % 10 < 5 ? 0.55f : 0.3f);
			// The tag is set after Sprite has made the button "Untagged".
			b.tag = "levelButton";
		}
		// "11" is the first button in levelsContainer, which the menu keeps as lvl1E.
		m.lvl1E = m.levelsContainer.transform.FindChild("11").gameObject;
		Button("toEarth", m.levels2Container, 300, 300, 0.9f, 0.45f);
		Button("toLava", m.levelsContainer, 300, 300, 0.02f, 0.45f);
		Button("toSnow", m.levelsContainer, 300, 300, 0.9f, 0.45f);
		Button("buyEarth", m.levelsContainer, 600, 240, 0.42f, 0.05f);
		// These repeat names already used in other containers; a click finds only the copy in the
		// active one.
		Button("toEarth", m.levelSnowContainer, 300, 300, 0.02f, 0.45f);
		Button("toWait", m.levelSnowContainer, 300, 300, 0.9f, 0.45f);
		Button("buySnow", m.levelSnowContainer, 600, 240, 0.42f, 0.05f);

		m.waitForUpdates = Container("waitForUpdates", cam);
		Button("toSnow", m.waitForUpdates, 300, 300, 0.02f, 0.45f);

		m.optionContainer = Container("optionContainer", cam);
		// The volume object sits at the root, not under the camera.
		Volume volume = Make("volume", null).AddComponent<Volume>();
		for (int i = 0; i < 5; i++)
		{
			// The buttons are named v20, v40, v60, v80 and v100, and buttons[i] is (i+1)*20.
			GameObject v = Button("v" + (i + 1) * 20, m.optionContainer, 300, 300, 0, 0);
			v.GetComponent<guiTextureButton>().staySelected = true;
			volume.buttons[i] = v.GetComponent<guiTextureButton>();
		}

		m.loader = Sprite("loader", cam, 600, 600, 0.5f, 0.5f);
		m.star = Make("star", cam);
		// The star has a bare 30x30 GUITexture and no spriteMy, so nothing rescales it.
		m.star.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 30, 30);
		m.menuPart = Make("menuPart", cam);
		m.lvl1Part = Make("lvl1Part", cam);
		m.lvl2Part = Make("lvl2Part", cam);
		m.lvl3Part = Make("lvl3Part", cam);
		m.waitPart = Make("waitPart", cam);
		Music("menuTheme");
	}

	static void Levels()
	{
		GameObject cam = Camera();

		// setOnStart is false and alpha is 0, so the end panel stays unplaced and invisible until
		// a script shows it.
		GameObject panel = Sprite("endPanel", null, 1800, 1200, 0.5f, 0.5f, true);
		panel.GetComponent<spriteMy>().setOnStart = false;
		panel.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
		endGameScript end = panel.AddComponent<endGameScript>();
		// Each child starts hidden the same way. Only faceBook is given a button component below.
		foreach (string name in new[] { "backButton", "nextLvl", "replayButton", "faceBook", "star1", "star2", "star3", "record" })
		{
			GameObject child = Sprite(name, panel, 220, 220, 0, 0);
			child.GetComponent<spriteMy>().setOnStart = false;
			child.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
		}
		panel.transform.FindChild("faceBook").gameObject.AddComponent<guiTextureButton>();
		// The stars stay in order, star1 to star3.
		end.stars = new[] { panel.transform.FindChild("star1").gameObject, panel.transform.FindChild("star2").gameObject, panel.transform.FindChild("star3").gameObject };
		end.record = panel.transform.FindChild("record").gameObject;
		end.textures = Blanks(9);
		end.records = Blanks(8);

		GameObject recordTime = Make("recordTime", null);
		recordTime.AddComponent<TextMesh>();
		end.recordTime = recordTime;

		GameObject timeAndLevel = Make("TimeAndLevel", null);
		turns t = timeAndLevel.AddComponent<turns>();
		t.turnsText = Text("turnsText", timeAndLevel);
		t.timeText = Text("timeText", timeAndLevel);

		GameObject graphics = Make("levelMenu", null);
		menuCubes menu = graphics.AddComponent<menuCubes>();
		for (int i = 0; i < 3; i++) menu.backgrounds[i] = Sprite(new[] { "earthBackground", "lavaBackground", "snowBackground" }[i], graphics, 3840, 2160, 0, 0);
		Button("returnCube", graphics, 240, 240, 0.02f, 0.05f);
		Button("showEnd", graphics, 240, 240, 0.92f, 0.05f);

		// The cubes' parent sits to the left of the preview, whose place is given relative to it.
		GameObject level = Make("level", null);
		// The cubes' parent is placed at x = 3.
		level.transform.position = new Vector3(3, 0, 0);
		Make("particles", level, "particle");
		GameObject defCube = Make("defCube", level);
		defCube.AddComponent<CubeInfo>();
		// The stub's Physics.Raycast picks only objects that carry a BoxCollider, which it treats
		// as a unit cube. Without it the cube could not be clicked.
		defCube.AddComponent<BoxCollider>();
		RotateOnSide rotate = defCube.AddComponent<RotateOnSide>();
		// Both allocation objects are siblings of defCube under level, not its children.
		rotate.allocation = Make("allocation", level);
		rotate.allocation2 = Make("allocation2", level);
		Make("ogranka", defCube).AddComponent<Renderer>().material = Blank();

		StartLevel start = level.AddComponent<StartLevel>();
		start.defCube = defCube;
		start.cam = cam;
		start.startFlow = Gate("startFlow");
		start.finishFlow = Gate("finishFlow");
		start.VrotMat = Blank();
		start.ogrankaMat = Blank();
		start.asterMat = Blank();
		start.Selects = new[] { Blank(), Blank() };
		start.vrotTextures = Blanks(3);
		start.asterTextures = Blanks(3);
		// RegisterPrefab saves and restores the building flag, so calling it inside a scene
		// builder is allowed. It returns an asset that is not part of the scene.
		start.partSnow = Engine.RegisterPrefab("partSnow", () => new GameObject("partSnow"));
		start.recordTime = recordTime;
		start.TimeAndLevel = timeAndLevel;
		start.menu = menu;
		Music("levelTheme");
	}

	static GameObject Text(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		o.AddComponent<TextMesh>();
		o.AddComponent<Renderer>().material = Blank();
		return o;
	}

	static GameObject Gate(string name)
	{
		GameObject o = Make(name, null);
		// Show reads the spin of the "vrot" child, so a gate must keep a child of that name.
		Make("part", o).AddComponent<ParticleSystem>();
		Make("li", o).AddComponent<Light>();
		Make("vrot", o).AddComponent<RotateVrot>();
		return o;
	}

	static GameObject Flow()
	{
		// Every flow prefab's root is named "flow", whatever path it was registered under.
		GameObject o = new GameObject("flow");
		Make("particles", o).AddComponent<ParticleSystem>();
		return o;
	}

	static GameObject Tutorial()
	{
		GameObject o = Make("Tutorial", null);
		TutorialNew tutorial = o.AddComponent<TutorialNew>();
		tutorial.close = Sprite("close", o, 220, 220, 0, 0);
		tutorial.pl1 = Make("pl1", o);
		tutorial.pl1.AddComponent<GUITexture>().pixelInset = new Rect(340, 480, 600, 200);
		tutorial.pl2 = Make("pl2", o);
		tutorial.pl2.AddComponent<GUITexture>().pixelInset = new Rect(340, 480, 600, 200);
		tutorial.tut1 = Make("tut1", tutorial.pl1);
		tutorial.tut1.AddComponent<GUITexture>().pixelInset = new Rect(360, 500, 560, 160);
		tutorial.tut2 = Make("tut2", tutorial.pl2);
		tutorial.tut2.AddComponent<GUITexture>().pixelInset = new Rect(360, 500, 560, 160);
		tutorial.turnsTut = Make("turnsTut", o);
		// turnsTut starts inactive, so its textForTurns child is also out of SceneObjects until a
		// script activates it.
		tutorial.turnsTut.SetActive(false);
		tutorial.textForTurns = Make("textForTurns", tutorial.turnsTut);
		tutorial.textForTurns.AddComponent<TextMesh>().text = "Watch the turn counter";
		tutorial.rusTexts = Blanks(16);
		return o;
	}

	static GameObject RateApp()
	{
		// rateApp is itself a 602x81 sprite, with its "yes" and "no" buttons as children.
		GameObject o = Sprite("rateApp", null, 602, 81, 0, 0);
		Sprite("yes", o, 93, 91, 0, 0).AddComponent<guiTextureButton>();
		Sprite("no", o, 93, 91, 0, 0).AddComponent<guiTextureButton>();
		return o;
	}
}
