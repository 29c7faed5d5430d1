/*
 * Builds a level scene at startup from a text asset of comma-separated lines, or hands off to a
 * generated level when the saved level number is negative. Start shows the best time, calls
 * _arrangesCubes, and may add the tutorial or turn off ads. _arrangesCubes reads the file top to
 * bottom in a fixed order: cube count, turn count, a header, the start and finish gates, one line
 * per cube, then an optional line of replacements. It pushes those values into static fields on
 * cheker, turns and RotateOnSide, and picks one of three visual themes. It builds each cube from
 * the template defCube through _makeOneCube, _makeOneSide and _findAngles, and destroys the
 * template once every cube exists.
 */
using UnityEngine;
using System.IO;
using System.Globalization;

public class StartLevel : MonoBehaviour {
	public GameObject defCube;
	public GameObject startFlow;
	public GameObject finishFlow;
	public GameObject cam;
	/// <summary>
	/// Set from the level file's first line. Being static, it is shared by every StartLevel and
	/// keeps its value across scene loads.
	/// </summary>
	static int cubeNumber;
	public Material VrotMat;
	public Material ogrankaMat;
	public Material asterMat;

	/// <summary>
	/// In every theme both entries get the same color.
	/// </summary>
	public Material[] Selects = new Material[2];
	/// <summary>
	/// Each theme uses its own entry: theme case 0 takes index 1, case 1 takes index 0 and case 2
	/// takes index 2. asterTextures follows the same mapping.
	/// </summary>
	public Texture2D[] vrotTextures = new Texture2D[3];
	public Texture2D[] asterTextures = new Texture2D[3];

	public GameObject partSnow;
	public GameObject recordTime;
	public GameObject TimeAndLevel;

	public menuCubes menu;

	/// <summary>
	/// Holds the line most recently read from the level file; _arrangesCubes overwrites it with
	/// each ReadLine.
	/// </summary>
	protected string text=" ";

	void Start() {

		// A negative level number means a generated level. In that case a randomLevel component
		// builds the scene, no best time is shown, and nothing below runs.
		int lev = PlayerPrefs.GetInt("Level", 1);
		if (lev < 0)
		{
			randomLevel rand = gameObject.AddComponent<randomLevel>();
			rand.startScript = this;
			recordTime.GetComponent<TextMesh>().text = string.Empty;
			rand._arrangesCubes();
			return;
		}

		// The record for a level is saved under the level number as a comma list, and field 3
		// holds the best time in seconds. The record must have at least four fields. If field 3
		// does not parse, time stays 0 and the display reads 00:00.
		string[] rec = PlayerPrefs.GetString(lev.ToString()).Split(',');
		int time;
		int.TryParse(rec[3], out time);

		// For example, a stored 125 gives min 2 and sec 5, which displays as "Best time 02:05".
		int min = time/60;
		int sec = time%60;
		recordTime.GetComponent<TextMesh>().text = string.Format("Best time {0:00}:{1:00}", min, sec);

		_arrangesCubes();

		// The tutorial prefab is spawned for levels 1 and 2. It is placed at the origin after the
		// cubes are built.
		if (PlayerPrefs.GetInt("Level") < 3)
		{
			GameObject prefTut = (GameObject)Resources.Load("Tutorial");
			Instantiate(prefTut, Vector3.zero, Quaternion.identity);
		}

		if (PlayerPrefs.GetInt("Level") > 10) {
			// Ads are switched off only for levels 15, 17, 18 and 19.
			if (lev == 15 || lev == 17 || lev == 18 || lev == 19) {
				AdvertisementHandler.DisableAds();
			}
		}
	}

	/// <summary>
	/// Reads the level file line by line and builds the whole layout. Each ReadLine consumes the
	/// next line, so the steps below must keep the file's order. f tracks the cube that gets the
	/// selection cursor and falls back to the template if no cube is placed.
	/// </summary>
	private void _arrangesCubes()
	{
		GameObject curCube;
		GameObject curCamera = GameObject.FindGameObjectWithTag("MainCamera");

		GameObject f = defCube;

		int level = PlayerPrefs.GetInt("Level");
		string nameFile = "Levels/lvl";

		nameFile += PlayerPrefs.GetInt("Level").ToString();
		// The asset name is the level number appended to the prefix, so Level 7 loads
		// "Levels/lvl7".
		TextAsset txt = (TextAsset)Resources.Load(nameFile, typeof(TextAsset));
		StringReader reader = new StringReader(txt.text);

		// New cubes are parented under the same object that holds the template.
		GameObject cubeObject = defCube.transform.parent.gameObject;

		text = reader.ReadLine();
		int.TryParse(text,out cubeNumber);
		// Indexed by cube number minus one. The replacement step later looks cubes up here and may
		// leave null slots.
		GameObject[] gameObjects = new GameObject[cubeNumber];
		cheker.cubesCount = (short)cubeNumber;

		text = reader.ReadLine();
		int turncounts;//кол-во ходов
		int.TryParse(text,out turncounts);
		turns.count = turncounts;

		text = reader.ReadLine();
		// The header needs eight fields: start row and column, finish row and column, two values
		// for cheker, the theme code, and a value that is parsed but not used further here.
		string[] header = text.Split(',');
		int.TryParse(header[0],out cheker.startY);
		int.TryParse(header[1],out cheker.startX);
		int.TryParse(header[2],out cheker.finishY);
		int.TryParse(header[3],out cheker.finishX);
		int.TryParse(header[4],out cheker.val1);
		int.TryParse(header[5],out cheker.val2);

		int color;
		int ovivka;
		int.TryParse(header[6], out color);
		int.TryParse(header[7], out ovivka);
		cheker.color = color;

		// Called once the header values have been stored on cheker.
		menu.placeGraphics();

		// cheker keeps the file's theme code, but the switch runs on a swapped one. A file code of
		// 0 therefore gets the blue theme in case 1, and a code of 1 gets the orange theme in case
		// 0. A code of 2 is left as is.
		if (color == 0) {
			color = 1;
		}
		else if (color == 1) {
			color = 0;
		}
		GameObject gb = null;
		switch (color)
		{
			case 0:
			{
				VrotMat.color = new Color(200f/255f, 102f/255f, 0f/255f, 1f);
				VrotMat.mainTexture = vrotTextures[1];
				// The orange theme tints the flow particles and the lights of both gates.
				startFlow.transform.FindChild("part").particleSystem.startColor = new Color(1f,102.0f/255.0f,0,0.66f);
				finishFlow.transform.FindChild("part").particleSystem.startColor = new Color(1f, 102.0f/255.0f, 0, 0.66f);
				startFlow.transform.FindChild("li").light.color = new Color (1f, 1f, 0f, 1f);
				finishFlow.transform.FindChild("li").light.color = new Color (1f, 1f, 0f, 1f);

				// Every child of TimeAndLevel gets its material color set to the theme color.
				foreach (Transform child in TimeAndLevel.transform)
					child.gameObject.renderer.material.SetColor("_Color",new Color(243f/255f, 192f/255f, 42f/255f, 1f));
				// The asteroid decoration depends on both theme and cube count. Counts with no
				// matching prefab leave gb null.
				if (cubeNumber == 2)
					gb = (GameObject)Resources.Load("asters/asteroides2");
				else if (cubeNumber == 4)
					gb = (GameObject)Resources.Load("asters/asteroides4");
				else if (cubeNumber == 6)
					gb = (GameObject)Resources.Load("asters/asteroides6");

				asterMat.mainTexture = asterTextures[1];

				Selects[0].color = new Color(1f,1f,1f,1f);
				Selects[1].color = new Color(1f,1f,1f,1f);
				break;
			}
			case 1:
			{
				VrotMat.mainTexture = vrotTextures[0];
				VrotMat.color = new Color(64f / 255f, 125f / 255f, 175f / 255f, 1f);
				foreach (Transform child in TimeAndLevel.transform)
					child.gameObject.renderer.material.SetColor("_Color", new Color(102f / 255f, 169f / 255f, 17f / 255f, 1f));
				if (cubeNumber == 6)
					gb = (GameObject)Resources.Load("asters/asteroides6l");
				else if (cubeNumber == 9)
					gb = (GameObject)Resources.Load("asters/asteroides9l");
				asterMat.mainTexture = asterTextures[0];

				Selects[0].color = new Color(53f/255f,80f/255f,215f/255f,0.8f);
				Selects[1].color = new Color(53f/255f,80f/255f,215f/255f,0.8f);
				break;
			}
			case 2:
			{
				VrotMat.mainTexture = vrotTextures[2];
				VrotMat.color = new Color(200f / 255f, 102f / 255f, 0f / 255f, 1f);

				startFlow.transform.FindChild("li").light.color = new Color (0f, 145f/255f, 1f, 1f);
				finishFlow.transform.FindChild("li").light.color = new Color (0f, 145f/255f, 1f, 1f);

				// The snow theme swaps the "part" particle child of each gate for a copy of
				// partSnow. The finish position is read before the original is destroyed. The
				// start copy sits 0.1 in front of the gate's "vrot" child, and the finish copy
				// sits 0.05 behind where the old particles were.
				Vector3 storePosition = finishFlow.transform.FindChild("part").localPosition;
				Destroy(startFlow.transform.FindChild("part").gameObject);
				Destroy(finishFlow.transform.FindChild("part").gameObject);
				GameObject bufPartSnow = (GameObject)Instantiate(partSnow, Vector3.zero, Quaternion.identity);
				bufPartSnow.transform.parent = startFlow.transform;
				Vector3 vrotPosition = startFlow.transform.FindChild("vrot").localPosition;
				bufPartSnow.transform.localPosition = new Vector3(vrotPosition.x, vrotPosition.y, vrotPosition.z + 0.1f);
				// This quaternion is roughly a 90-degree turn about Y.
				bufPartSnow.transform.rotation = new Quaternion(0f, 0.7f, 0f, 0.7f);
				bufPartSnow = (GameObject)Instantiate(partSnow, Vector3.zero, Quaternion.identity);
				bufPartSnow.transform.parent = finishFlow.transform;
				bufPartSnow.transform.localPosition = new Vector3(storePosition.x, storePosition.y,storePosition.z-0.05f);
				bufPartSnow.transform.rotation = new Quaternion(0f, 0.7f, 0f, 0.7f);

				foreach (Transform child in TimeAndLevel.transform)
					child.gameObject.renderer.material.SetColor("_Color", new Color(0, 148f/255f, 1f, 1f));
				if (cubeNumber == 9)
					gb = (GameObject)Resources.Load("asters/asteroides9s");
				else if (cubeNumber == 12)
				{
					// Twelve-cube snow levels 24, 25 and 26 each have their own asteroid prefab.
					// Any other twelve-cube level uses the "d" variant.
					if (level== 24)
						gb = (GameObject)Resources.Load("asters/asteroides12a");
					else if (level==25)
						gb = (GameObject)Resources.Load("asters/asteroides12b");
					else if (level==26)
						gb = (GameObject)Resources.Load("asters/asteroides12c");
					else
						gb = (GameObject)Resources.Load("asters/asteroides12d");
				}
				if (cubeNumber == 16)
					gb = (GameObject)Resources.Load("asters/asteroides16");

				asterMat.mainTexture = asterTextures[2];

				Selects[0].color = new Color(215f/255f,153f/255f,53f/255f,1f);
				Selects[1].color = new Color(215f/255f,153f/255f,53f/255f,1f);
				break;
			}
			default:
			{
				break;
			}
		}

		// The asteroid prefab is spawned at the origin only if a prefab matched.
		if (gb != null)
		{
			Instantiate(gb, Vector3.zero, Quaternion.identity);
		}

		// StartFlow
		text = reader.ReadLine();
		// Gate lines hold position x, y, z then Euler angles x, y, z, written with decimal points.
		string[] pos = text.Split(',');
		// Each gate line needs six numbers. float.Parse throws on a missing or malformed value,
		// unlike the TryParse calls used for the other lines.
		float[] temp = new float[6];
		short a = 0;
		for (; a < 6; a++)
		{
			temp[a] = float.Parse(pos[a], CultureInfo.InvariantCulture);
		}
		startFlow.transform.position = new Vector3(temp[0], temp[1],temp[2]);
		startFlow.transform.rotation = Quaternion.Euler(new Vector3(temp[3], temp[4], temp[5]));

		// finishFlow
		text = reader.ReadLine();
		pos = text.Split(',');
		for (short a1 = 0; a1 < 6; a1++)
		{
			temp[a1] = float.Parse(pos[a1], CultureInfo.InvariantCulture);
		}
		finishFlow.transform.position = new Vector3(temp[0], temp[1],temp[2]);
		finishFlow.transform.rotation = Quaternion.Euler(new Vector3(temp[3], temp[4], temp[5]));

		// This is the default cube scale. The six-cube and larger layouts lower it so more cubes
		// fit on screen.
		float size = 1.5f;

		// Counts 2, 4 and 6 have fixed positions and read one line per cube in order. Counts 9, 12
		// and 16 use the grids below. Each layout sets the camera position and
		// RotateOnSide.spawnLocation.
		if (cubeNumber == 2)
		{
			text = reader.ReadLine();
			curCamera.transform.position = new Vector3(2.2f, 0, -8f);

			string[] split1 = text.Split(',');
			// The first cube of these layouts starts with the cursor.
			gameObjects[0] = curCube = _makeOneCube(cubeObject.transform, split1, 0, 0.1f, 1, size);
			f = curCube;

			text = reader.ReadLine();
			string[] split2 = text.Split(',');
			gameObjects[1] = curCube = _makeOneCube(cubeObject.transform, split2, 2.1f, 0.1f, 2, size);

			RotateOnSide.spawnLocation = new Vector3(2.6f, -0.91f, 0);
		}
		if (cubeNumber == 4)
		{
			text = reader.ReadLine();
			curCamera.transform.position = new Vector3(2.2f, 0, -8f);

			string[] split1 = text.Split(',');
			gameObjects[0] = curCube = _makeOneCube(cubeObject.transform, split1, 0, -1.1f, 1, size);
			f = curCube;

			text = reader.ReadLine();
			string[] split2 = text.Split(',');
			gameObjects[1] = curCube = _makeOneCube(cubeObject.transform, split2, 2.1f, -1.1f, 2, size);

			text = reader.ReadLine();
			string[] split3 = text.Split(',');
			gameObjects[2] = curCube = _makeOneCube(cubeObject.transform, split3, 0, 0.9f, 3, size);

			text = reader.ReadLine();
			string[] split4 = text.Split(',');
			gameObjects[3] = curCube = _makeOneCube(cubeObject.transform, split4, 2.1f, 0.9f, 4, size);

			RotateOnSide.spawnLocation = new Vector3(2.6f, -0.7f, 0);
		}

		if (cubeNumber == 6)
		{
			size = 1.25f;
			float bufPos = -1.2f;

			text = reader.ReadLine();
			curCamera.transform.position = new Vector3(2.2f, 0, -8f);

			string[] split1 = text.Split(',');
			gameObjects[0] = curCube = _makeOneCube(cubeObject.transform, split1, -0.6f, bufPos, 1, size);
			f = curCube;

			text = reader.ReadLine();
			string[] split2 = text.Split(',');
			gameObjects[1] = curCube = _makeOneCube(cubeObject.transform, split2, 1.1f, bufPos, 2, size);

			text = reader.ReadLine();
			string[] split3 = text.Split(',');
			gameObjects[2] = curCube = _makeOneCube(cubeObject.transform, split3, 2.7f, bufPos, 3, size);

			text = reader.ReadLine();
			string[] split4 = text.Split(',');
			gameObjects[3] = curCube = _makeOneCube(cubeObject.transform, split4, -0.6f, bufPos + 1.6f, 4, size);

			text = reader.ReadLine();
			string[] split5 = text.Split(',');
			gameObjects[4] = curCube = _makeOneCube(cubeObject.transform, split5, 1.1f, bufPos + 1.6f, 5, size);

			text = reader.ReadLine();
			string[] split6 = text.Split(',');
			gameObjects[5] = curCube = _makeOneCube(cubeObject.transform, split6, 2.7f, bufPos + 1.6f, 6, size);

			RotateOnSide.spawnLocation = new Vector3(3, bufPos, 0);
		}

		//levels with loads of cubes only

		if (cubeNumber > 6)
		{
			// All cube lines are read first because the grid loops walk the cubes from last to
			// first.
			string[] cubeLines = new string[cubeNumber];
			for (int y = 0; y < cubeNumber; y++)
			{
				text = reader.ReadLine();
				cubeLines[y] = text;
			}

			if (cubeNumber == 9)
			{
				float[] YCoords = { -1.9f, -0.47f, 0.9f };
				float[] XCoords = { -0.4f, 1.1f, 2.5f };
				int tempX = 2;
				int tempXStore = tempX;
				int tempY = 2;
				size = 1.1f;

				curCamera.transform.position = new Vector3(2.2f, 0, -8f);
				// The loop starts at the top-right cell and steps left. When a row is used up,
				// tempX wraps back to the right and tempY drops one row. With nine cubes, Cube9,
				// Cube8 and Cube7 fill the top row from right to left, and Cube1 lands at
				// bottom-left (-0.4, -1.9). f ends on Cube1.
				for (int i = cubeNumber - 1; i >= 0; i--)
				{
					string[] buf = cubeLines[i].Split(',');
					gameObjects[i] = f = _makeOneCube(cubeObject.transform, buf,
						XCoords[tempX], YCoords[tempY], (short)(i + 1), size);
					tempX--;
					tempX = tempX == -1 ? tempXStore : tempX;
					if (tempX == tempXStore)
						tempY--;
				}
				RotateOnSide.spawnLocation = new Vector3(3f, -1.3f, 0);
			}
			if (cubeNumber == 12)
			{
				float[] YCoords = { -1.9f, -0.47f, 0.95f };
				float[] XCoords = { -0.99f, 0.4f, 1.8f, 3.2f };
				int tempX = 3;
				int tempXStore = tempX;
				int tempY = 2;
				size =1f;

				curCamera.transform.position = new Vector3(2.2f, 0, -8.5f);
				for (int i = cubeNumber - 1; i >= 0; i--)
				{
					string[] buf = cubeLines[i].Split(',');
					gameObjects[i] = f = _makeOneCube(cubeObject.transform, buf,
						XCoords[tempX], YCoords[tempY], (short) (i + 1), size);
					tempX--;
					tempX = tempX == -1 ? tempXStore : tempX;
					if (tempX == tempXStore)
						tempY--;
				}

				RotateOnSide.spawnLocation = new Vector3(3.2f, -1.3f, 0);
			}
			if(cubeNumber == 16)
			{
				float[] YCoords = { -2.3f, -0.87f, 0.5f, 1.87f };
				float[] XCoords = { -0.80f, 0.6f, 2f, 3.4f };
				int tempX = 3;
				int tempXStore = tempX;
				int tempY = 3;
				size = 1f;

				curCamera.transform.position = new Vector3(2.2f, 0, -9f);

				for (int i = cubeNumber - 1; i >= 0; i--)
				{
					string[] buf = cubeLines[i].Split(',');
					gameObjects[i] = f = _makeOneCube(cubeObject.transform, buf,
						XCoords[tempX], YCoords[tempY], (short) (i + 1), size);
					tempX--;
					tempX = tempX == -1 ? tempXStore : tempX;
					if (tempX == tempXStore)
						tempY--;
				}
				RotateOnSide.spawnLocation = new Vector3(3.5f, -0.9f, 0);
			}
		}

		// The optional last line holds pairs of a cube number and a prefab name, for example
		// "3,nothing,5,vrotB". Each pair replaces that cube, or removes it when the name is
		// "nothing". A trailing unpaired field is ignored.
		text = reader.ReadLine();
		if (text != null && text.Length > 0)
		{
			string[] replacements = text.Split(',');
			for (int i = 0; i < replacements.Length-1; i+=2)
			{
				int ints;
				int.TryParse(replacements[i],out ints);
				gameObjects[ints-1]=putVrotInstedOfCube(replacements[i+1], gameObjects[ints-1]);
			}
			if (gameObjects[0] == null || !gameObjects[0].CompareTag("cube")) //если нулевой кубик убрали, ставим курсор на первый попавшийся
			{
				// This search runs before replaced elements are re-tagged below. A replacement is
				// therefore only chosen for the cursor if its prefab is already tagged "cube".
				for (int i = 0; i < cubeNumber; i++)
				{
					if (gameObjects[i] != null && gameObjects[i].CompareTag("cube"))
					{
						f = gameObjects[i];
						break;
					}
				}
			}
			for (int i = 0; i < replacements.Length - 1; i += 2)//возвращаем тэг кубам над которыми провели операцию putVrotInstedOfCube
			{
				int ints;
				int.TryParse(replacements[i], out ints);
				if (gameObjects[ints - 1] != null)
				{
					gameObjects[ints-1].transform.tag = "cube";
				}
			}
		}

		// The chosen cube is set up through its RotateOnSide component once all replacements are
		// done.
		f.GetComponent<RotateOnSide>().showSelectAndClone();

		defCube.transform.tag = "";
		// The template is destroyed last because _makeOneCube instantiates it for every cube. Its
		// tag is cleared first because Destroy only takes effect after the current update.
		Destroy(defCube);
	}
	//add custom element to the cube in the place of existing
	private GameObject putVrotInstedOfCube(string vrotName, GameObject cube)
	{
		// Returns the new element, or null when the name is "nothing". In both cases the old cube
		// is destroyed.
		GameObject newElement = null;
		if (vrotName.CompareTo("nothing") != 0)
		{
			GameObject buf = (GameObject)Resources.Load(vrotName); //load prefab from resources by name
			newElement = (GameObject)Instantiate(buf, Vector3.zero, Quaternion.identity);       //instantiate element
			newElement.transform.parent = cube.transform.parent;  //add parent so it become a part of level
			// The new element takes the world position of the cube's child named "1".
			newElement.transform.position = cube.transform.FindChild("1").position; //set coords for it using coords from removable element
			newElement.name = cube.name;  //copies name of the cube
			CubeInfo oldInfo = cube.GetComponent<CubeInfo>();

			// The components are added by name through the string overload, then fetched by type
			// below.
			newElement.AddComponent("CubeInfo");
			newElement.AddComponent("RotateOnSide");
			// faceSide gets a fresh empty object named "1". The flag set next marks the element as
			// one that must not rotate.
			newElement.GetComponent<RotateOnSide>().faceSide=new GameObject("1");

			newElement.GetComponent<RotateOnSide>().itsVrotDontRotateIt = true;
			CubeInfo newInfo = newElement.GetComponent<CubeInfo>();

			// This relies on the new CubeInfo already holding arrays of at least six entries. The
			// old cube's face data is copied before the cube is destroyed.
			System.Array.Copy(oldInfo.typePlane,newInfo.typePlane,6); //copies to same information about typePlane and colorPlane
			System.Array.Copy(oldInfo.colorPlane, newInfo.colorPlane, 6);
			// Entry 1 of typePlane is overwritten with -100, so the copy differs from the original
			// cube's data.
			newInfo.typePlane[1] = -100;
		}
		Destroy(cube);//destry current element
		return newElement;
	}
	/// <summary>
	/// Builds a cube from twelve fields, read as six pairs of plane and type in the order face,
	/// back, top, bot, right, left. num sets the name, for example num 3 gives "Cube3".
	/// </summary>
	private GameObject _makeOneCube(Transform parent, string[] array, float x, float y, short num, float size)
	{
		// The cube is created at a world position and then parented. The later scale also scales
		// the sides, which sit at a local offset of 0.469.
		GameObject curCube = (GameObject) Instantiate(defCube, new Vector3(x,y,0), Quaternion.identity);
		curCube.transform.parent = parent;
		curCube.transform.tag = "cube";
		curCube.name = "Cube" + num.ToString();
		this._makeOneSide(curCube, Side.face, array[0], array[1]);
		this._makeOneSide(curCube, Side.back, array[2], array[3]);
		this._makeOneSide(curCube, Side.top, array[4], array[5]);
		this._makeOneSide(curCube, Side.bot, array[6], array[7]);
		this._makeOneSide(curCube, Side.right, array[8], array[9]);
		this._makeOneSide(curCube, Side.left, array[10], array[11]);
		CubeInfo info = curCube.GetComponent<CubeInfo>();
		info.typePlane = new short[6];
		info.colorPlane = new short[6];
		curCube.transform.localScale = new Vector3(size, size, size);

		short a = 0;
		int astore=0;
		// For side i, the first field of the pair is parsed as colorPlane[i] and the second as
		// typePlane[i]. So fields "A2,4" give colorPlane 0 when "A2" is not a number, and
		// typePlane 4. The same first field also names the plane prefab.
		for (short i = 0; i < 6; i++)
		{
			int.TryParse(array[a+1], out astore);
			info.typePlane[i] = (short) astore;
			int.TryParse(array[a], out astore);
			info.colorPlane[i] = (short) astore;
			a += 2;
		}
		// Start2 runs last, after CubeInfo holds all six sides.
		curCube.GetComponent<RotateOnSide>().Start2();//card grafic to cube
		return curCube;
	}
	/// <summary>
	/// Loads the prefab "Planes/" plus the plane name. It places the side at 0.469 along the side's
	/// axis, tags it by side, and turns it using the angle from _findAngles.
	/// </summary>
	private void _makeOneSide(GameObject parent, Side side, string plane, string type)
	{
		float x = 0, y = 0, z = 0;
		float angle1 = 0, angle2 = 0;
		float corner = 0.469f;
		string str = "Planes/" + plane;
		GameObject temp = (GameObject)Resources.Load(str);
		GameObject newSide = (GameObject)Instantiate(temp, Vector3.zero, Quaternion.identity);
		switch (side)
		{
			case Side.face: {
				z = -corner;
				newSide.transform.tag = "faceSide";
				break;
			}
			case Side.back: {
				z = corner;
				angle1 = 180;
				newSide.transform.tag = "backSide";
				break; }
			case Side.top: {
				y = corner;
				angle1 = 90;
				newSide.transform.tag = "topSide";
				break; }
			case Side.bot: {
				y = -corner;
				angle1 = -90;
				newSide.transform.tag = "botSide";
				break; }
			case Side.right: {
				x = corner;
				angle2 = -90;
				newSide.transform.tag = "rightSide";
				break; }
			case Side.left: {
				x = -corner;
				angle2 = 90;
				newSide.transform.tag = "leftSide";
				break; }
		}
		// Each side is named from its Side value plus one. putVrotInstedOfCube looks up the child
		// named "1".
		newSide.name = ((int) side + 1).ToString();
		newSide.transform.parent = parent.transform;
		newSide.transform.localPosition = new Vector3(x, y, z);
		newSide.transform.localEulerAngles = _findAngles(plane, type, angle1, angle2);
	}
	/// <summary>
	/// x and y are the side's base angles. The second character of the plane name and the type
	/// string choose the Z roll. For example, plane "x2" with type "3" returns (x, y, 90). A known
	/// plane code with an unlisted type logs an error and returns zero. A plane name shorter than
	/// two characters throws.
	/// </summary>
	private Vector3 _findAngles(string plane, string type, float x, float y)
	{
		if (plane[1] == '1')
		{
			if (type == "1")
				return new Vector3(x, y, 0);
			else if (type == "0")
				return new Vector3(x, y, 90);
			else
			{
				Debug.Log("ERROR! Wrong plane: " + plane[0] + plane[1] +  " with type "+ type);
				return Vector3.zero;
			}
		}
		else if (plane[1] == '2')
		{
			if (type == "2")
				return new Vector3(x, y, 180);
			else if (type == "3")
				return new Vector3(x, y, 90);
			else if (type == "4")
				return new Vector3(x, y, 0);
			else if (type == "5")
				return new Vector3(x, y, 270);
			else
			{
				Debug.Log("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " + type);
				return Vector3.zero;
			}
		}
		else if (plane[1] == '3')
		{
			if (type == "7")
				return new Vector3(x, y, 0);
			else if (type == "8")
				return new Vector3(x, y, 90);
			else if (type == "6")
				return new Vector3(x, y, 180);
			else if (type == "9")
				return new Vector3(x, y, 270);
			else
			{
				Debug.Log("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " + type);
				return Vector3.zero;
			}
		}
		else if (plane[1] == '0')
		{
			if (type == "10")
				return new Vector3(x, y, 0);
			else if (type == "11")
				return new Vector3(x, y, 90);
			else if (type == "12")
				return new Vector3(x, y, 180);
			else if (type == "13")
				return new Vector3(x, y, 270);
			else
			{
				Debug.Log("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " + type);
				return Vector3.zero;
			}
		}
		else
		{
			// An unknown plane code returns zero without logging.
			return Vector3.zero;
		}
	}
}
