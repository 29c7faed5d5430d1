/*
 * Builds and scores a puzzle board made of rotatable cubes. check gathers every object tagged
 * "cube" and defineFaceTypes sets each visible face's type code from its z rotation. A board
 * builder then copies those codes into a static 6x6 field, fills the border with 15 and places the
 * start and finish cells. findWay spreads a wave from the start through cells whose codes open
 * toward each other and spawns a connection effect for each link. It ends the game when the finish
 * is reached or turns run out, and connectCubes afterwards draws effects for every linked
 * neighbour pair.
 */
using UnityEngine;

public class Check9more : MonoBehaviour {
	
	/// <summary>
	/// Indexed [row, column]. Rows and columns 1 to 4 hold cube faces and 0 and 5 form a border; a
	/// higher row index is "up" for checkDirection.
	/// </summary>
	static short [,] field = new short[6,6];

	static public int width = 4;
	static public int height = 4;
	/// <summary>
	/// Only startY has an initializer, so startX starts at 0 and the default start cell sits on the
	/// bottom border at field[0,1].
	/// </summary>
	static public int startX, startY = 1;
	static public int finishX, finishY;
	/// <summary>
	/// val1 and val2 are written into the start and finish cells before each search. A color of 1
	/// tints newly spawned flow particles.
	/// </summary>
	static public int val1, val2, color;
	/// <summary>
	/// Set by check. Only 12 and 16 lead to a board being built, cube numbers being assigned and
	/// 0.8 flow spacing.
	/// </summary>
	static public short cubesCount;
	/// <summary>
	/// Refilled on every check call, so later steps see the cubes that exist at that moment.
	/// </summary>
	static public GameObject[] cubes;

	/// <summary>
	/// Any count other than 12 or 16 only refreshes cubes and cubesCount and builds nothing.
	/// </summary>
	static public void check(int count) {
		cubes = GameObject.FindGameObjectsWithTag ("cube");
		cubesCount = (short)count;
		switch (cubesCount) {
		case 16:
			_check16();
			break;
		case 12:
			_check12();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Order matters here: defineFaceTypes must rewrite typePlane before the codes are copied, and
	/// field must be rebuilt before findWay reads it.
	/// </summary>
	static private void _check12() {
		defineFaceTypes ();
		// Every cell, border included, is reset to 15. No branch of checkDirection accepts 15, so
		// only cube cells and the start and finish cells can link, and row 4 stays closed on the
		// twelve-cube board.
		for (short i = 0; i < width + 2; i++) {
			for(short j = 0;j < height + 2; j++) {
				field[i,j] = 15;
			}
		}
		// Written after the fill so these two border cells override the 15.
		field[startX, startY] = (short)val1;
		field[finishX, finishY] = (short)val2;
		
		foreach (GameObject obj in cubes) {
			int num;
			// The face object's name is parsed as the face number and lowered by one to give a
			// 0-based index into typePlane.
			int.TryParse(obj.GetComponent<RotateOnSide>().faceSide.name, out num);
			num--;
			// Cube k goes to row (k-1)/4+1, column (k-1)%4+1. For example, Cube7 lands in
			// field[2,3], and returnCubeNum maps that back to (2-1)*4+3 = 7.
			if(obj.name == "Cube1") {
				field[1,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube2") {
				field[1,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube3") {
				field[1,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube4") {
				field[1,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube5") {
				field[2,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube6") {
				field[2,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube7") {
				field[2,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube8") {
				field[2,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube9") {
				field[3,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube10") {
				field[3,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube11") {
				field[3,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube12") {
				field[3,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			}
		}
		
		// Debug dump of one line per row, with row 5 printed first so the log reads top to bottom.
		Debug.Log("-----real--------");
		for(short i = 5;i >= 0; i--) {
			Debug.Log(field[i, 0] + " " + field[i, 1] + " " + field[i, 2] + " " + field[i, 3] + " " + field[i, 4] + " " + field[i, 5]);
		}
		// findWay runs first and may end the game; connectCubes then reads the same field.
		findWay ();
		connectCubes ();
	}

	/// <summary>
	/// Same steps as _check12, but Cube13 to Cube16 also fill row 4.
	/// </summary>
	static private void _check16() {
		defineFaceTypes ();
		for (short i = 0; i < width + 2; i++) {
			for(short j = 0;j < height + 2; j++) {
				field[i,j] = 15;
			}
		}
		field[startX, startY] = (short)val1;
		field[finishX, finishY] = (short)val2;
		
		foreach (GameObject obj in cubes) {
			int num;
			int.TryParse(obj.GetComponent<RotateOnSide>().faceSide.name, out num);
			num--;
			if(obj.name == "Cube1") {
				field[1,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube2") {
				field[1,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube3") {
				field[1,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube4") {
				field[1,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube5") {
				field[2,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube6") {
				field[2,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube7") {
				field[2,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube8") {
				field[2,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube9") {
				field[3,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube10") {
				field[3,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube11") {
				field[3,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube12") {
				field[3,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube13") {
				field[4,1] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube14") {
				field[4,2] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube15") {
				field[4,3] = obj.GetComponent<CubeInfo>().typePlane[num];
			} else if(obj.name == "Cube16") {
				field[4,4] = obj.GetComponent<CubeInfo>().typePlane[num];
			}
		}

		Debug.Log("-----real--------");
		for(short i = 5;i >= 0; i--) {
			Debug.Log(field[i, 0] + " " + field[i, 1] + " " + field[i, 2] + " " + field[i, 3] + " " + field[i, 4] + " " + field[i, 5]);
		}
		findWay ();
		connectCubes ();
	}

	/// <summary>
	/// The code family stays and the member is picked from the current angle, so the result depends
	/// only on the present rotation, not on earlier calls. For example, any face from the 6 to 9
	/// family at z 180 becomes 6.
	/// </summary>
	static void defineFaceTypes() {
		foreach (GameObject obj in cubes) {
			int squarePlaceNum;
			int.TryParse(obj.GetComponent<RotateOnSide>().faceSide.name, out squarePlaceNum);
			squarePlaceNum--;
			if(squarePlaceNum > 6) continue;
			short side = obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum];
			// A -100 in slot 1 returns from the whole method, leaving this cube and every later
			// one in the array unchanged.
			if (obj.GetComponent<CubeInfo> ().typePlane [1] == -100)
					return;
			// A quarter turn (90 or 270) gives 0, which checkDirection opens left and right. A z
			// of 0 or 180 gives 1, which opens up and down.
			if(side == 1 || side == 0) {
				// eulerAngles.z lies between 0 and 360, so rounding can give 360; % 360 folds that
				// to 0. Angles that are not a multiple of 90 match no branch and keep the old
				// code.
				int z = Mathf.RoundToInt(obj.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				if(z == 90 || z == 270) {
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 0;
				}
				if(z == 0 || z == 180) {
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 1;
				}
			}
			// These are three-way pieces. z 0 gives 7 (up, down, left), 90 gives 8 (down, left,
			// right), 180 gives 6 (up, down, right) and 270 gives 9 (up, left, right).
			if(side == 6 || side == 7 || side == 8 || side == 9) {
				int z = Mathf.RoundToInt(obj.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				switch(z) {
				case 0:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 7;
					break;
				case 90:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 8;
					break;
				case 180:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 6;
					break;
				case 270:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 9;
					break;
				}
			}
			// These are corners. z 0 gives 2 (down, right), 90 gives 3 (up, right), 180 gives 5
			// (up, left) and 270 gives 4 (down, left).
			if(side == 2 || side == 3 || side == 4 || side == 5) {
				int z = Mathf.RoundToInt(obj.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				switch(z) {
				case 0:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 2;
					break;
				case 90:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 3;
					break;
				case 180:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 5;
					break;
				case 270:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 4;
					break;
				}
			}
			// Rotated the same way, but 11 to 14 appear in no checkDirection list, so these faces
			// never form a link.
			if(side == 11 || side == 12 || side == 13 || side == 14) {
				int z = Mathf.RoundToInt(obj.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				switch(z) {
				case 0:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 11;
					break;
				case 90:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 12;
					break;
				case 180:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 13;
					break;
				case 270:
					obj.GetComponent<CubeInfo>().typePlane[squarePlaceNum] = 14;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Puts val1 and val2 back into field, then scans every cell and calls keepTheFlow for each
	/// neighbour pair that checkDirection accepts, whether on the path or not. The while body sets
	/// loop to false and nothing sets it back, so it runs one pass. keepTheFlow's name check stops
	/// pairs already drawn by findWay from being spawned twice.
	/// </summary>
	static bool connectCubes() {
		bool loop = true;
		short counter;
		short[,] tempArr = new short[width + 2, height + 2];
		for (short i = 0; i < 5; i++) {
			for (short j = 0; j < 5; j++) {
				tempArr [i, j] = field [i, j];
			}
		}
		field[startX, startY] = (short)val1;
		field[finishX, finishY] = (short)val2;
		tempArr [startX, startY] = 20;
		tempArr [finishX, finishY] = 19;
		counter = 20;

		while(loop) {
			loop = false;
			// j is the row and i the column, matching field[row, column] in checkDirection.
			for(short i = 0;i < width + 2; i++) {
				for(short j = 0;j < height + 2; j++) {
					if(j > 0 && checkDirection(Directions.down, j, i)) {
						short bottomPoint = (short)(j - 1);
						short num1 = returnCubeNum(j, i);
						short num2 = returnCubeNum(bottomPoint, i);
						tempArr[j - 1, i] = (short)(counter + 1);
						keepTheFlow(Directions.down, num1, num2);
					}
					if(j < 5 && checkDirection(Directions.up, j, i)) {
						short topPoint = (short)(j + 1);
						short num1 = returnCubeNum(j, i);
						short num2 = returnCubeNum(topPoint, i);
						tempArr[j + 1, i] = (short)(counter + 1);
						keepTheFlow(Directions.up, num1, num2);
					}
					if(i > 0 && checkDirection(Directions.left, j, i)) {
						short leftPoint = (short)(i - 1);
						short num1 = returnCubeNum(j, i);
						short num2 = returnCubeNum(j, leftPoint);
						tempArr[j, i - 1] = (short)(counter + 1);
						keepTheFlow(Directions.left, num1, num2);
					}
					if(i < 5 && checkDirection(Directions.right, j, i)) {
						short rightPoint = (short)(i + 1);
						short num1 = returnCubeNum(j, i);
						short num2 = returnCubeNum(j, rightPoint);
						tempArr[j, i + 1] = (short)(counter + 1);
						keepTheFlow(Directions.right, num1, num2);
					}
					counter++;
					if (counter - 20 > (width + 2) * (height + 2)) {
						loop = false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Breadth-first wave over a copy of field. The start holds 20, and a cell first reached on
	/// pass n holds 20+n. For example, a cube next to the start gets 21 on the first pass and its
	/// linked neighbour gets 22 on the next. Always returns true; the outcome is reported through
	/// endGameScript.
	/// </summary>
	static bool findWay() {
		bool loop = true;
		bool endGame = false;
		short counter;
		short[,] tempArr = new short[width + 2, height + 2];
		for(short i = 0; i < 6; i++) {
			for(short j = 0; j < 6; j++) {
				tempArr[i, j] = field[i, j];
			}
		}
		// renginio pradzia ir pabaiga
		tempArr [startX, startY] = 20;
		tempArr [finishX, finishY] = 19;
		counter = 20;

		while(loop) {
			loop = false;
			for(short i = 0;i < width + 2; i++) {
				for(short j = 0;j < height + 2; j++) {
					// Only the current wavefront expands, so each cell keeps the step at which it
					// was first reached.
					if (tempArr[j, i] == counter) {
						// The < 20 test skips visited cells but still admits the finish's 19.
						// Links are judged on field, not tempArr, so they depend only on face
						// codes.
						if(j > 0 && tempArr[j - 1, i] < 20 && checkDirection(Directions.down, j, i)) {
							short bottomPoint = (short)(j - 1);
							short num1 = returnCubeNum(j, i);
							short num2 = returnCubeNum(bottomPoint, i);
							tempArr[j - 1, i] = (short)(counter + 1);
							keepTheFlow(Directions.down, num1, num2);
						}
						if(j < 5 && tempArr[j + 1, i] < 20 && checkDirection(Directions.up, j, i)) {
							short topPoint = (short)(j + 1);
							short num1 = returnCubeNum(j, i);
							short num2 = returnCubeNum(topPoint, i);
							tempArr[j + 1, i] = (short)(counter + 1);
							keepTheFlow(Directions.up, num1, num2);
						}
						if(i > 0 && tempArr[j, i - 1] < 20 && checkDirection(Directions.left, j, i)) {
							short leftPoint = (short)(i - 1);
							short num1 = returnCubeNum(j, i);
							short num2 = returnCubeNum(j, leftPoint);
							tempArr[j, i - 1] = (short)(counter + 1);
							keepTheFlow(Directions.left, num1, num2);
						}
						if(i < 5 && tempArr[j, i + 1] < 20 && checkDirection(Directions.right, j, i)) {
							short rightPoint = (short)(i + 1);
							short num1 = returnCubeNum(j, i);
							short num2 = returnCubeNum(j, rightPoint);
							tempArr[j, i + 1] = (short)(counter + 1);
							keepTheFlow(Directions.right, num1, num2);
						}
					}
				}
			}
			counter++;
			// loop is reset every pass, so only the two checks below end the search.
			loop = true;
			// The finish holds 19 until the wave writes counter+1 into it, so any change means a
			// path exists.
			if(tempArr[finishX, finishY] != 19) {
				loop = false;
				endGame = true;
			}
			// Stops an unreachable search once the passes exceed the 36 cells of the 6x6 board.
			if (counter - 20 > (width + 2) * (height + 2)) {
				loop = false;
			}
		}
		// A found path wins even when turns.count has also dropped to 0 or below on the same
		// check.
		if (turns.count <= 0 || endGame) {
			RotateOnSide.endOfGame = true;
			endGameScript.win = false;
			if (endGame) {
				endGameScript.win = true;
				// Each saved progress value equal to the level just cleared moves on to the next
				// level. Clearing level 10 also sets curentEarth to 11.
				int lava = PlayerPrefs.GetInt ("curentLava"), earth = PlayerPrefs.GetInt ("curentEarth"), snow = PlayerPrefs.GetInt ("curentSnow"), lvl = PlayerPrefs.GetInt ("Level");
				if (lvl != 20) {
					if (lava == lvl)
							PlayerPrefs.SetInt ("curentLava", lvl + 1);
					if (earth == lvl)
							PlayerPrefs.SetInt ("curentEarth", lvl + 1);
					if (snow == lvl)
							PlayerPrefs.SetInt ("curentSnow", lvl + 1);
					if (lvl == 10)
							PlayerPrefs.SetInt ("curentEarth", 11);
					if (lvl == 20)
							PlayerPrefs.SetInt ("curentSnow", 21);
				}
				Debug.Log("WIN");
			}
			endGameScript.showEnd();
		}
		return true;
	}

	// back flowing methods
	static void keepTheFlow(Directions direc, short num1, short num2) {
		// Returns at once when either number is the start sentinel (width*height+2, which is 18 on
		// a 4x4 board), the finish's 0, or both are the same cube. As a result, no effect is drawn
		// at the start or finish cells.
		if (num1 == width * height + 2 || num2 == width * height + 2 || num1 == 0 || num2 == 0 || num1 == num2)
			return;
		// Effects are named "a,b". A pair already drawn in either order, such as "7,3" for num1 3
		// and num2 7, stops a second one.
		GameObject[] flows = GameObject.FindGameObjectsWithTag ("newFlow");
		if (flows.Length > 0) {
			for(short i =0; i < flows.Length; i++) {
				string[] arr = flows[i].name.Split(',');
				if(arr[0] == num1.ToString() && arr[1] == num2.ToString() || (arr[1] == num1.ToString() && arr[0] == num2.ToString()))
					return;
			}
		}
		// The effect is parented to the "particle" object's parent, and cube positions come from
		// that parent's children named "Cube" plus the number.
		GameObject particle = GameObject.FindGameObjectWithTag ("particle");
		GameObject flow = (GameObject)Resources.Load ("cubesConnectSnow9");
		GameObject newFlow = (GameObject)Instantiate (flow, Vector3.zero, Quaternion.identity);
		if (color == 1) {
			foreach(Transform child in newFlow.transform) {
				child.particleSystem.startColor = new Color(1f, 0.4f, 0.0f, 0.66f);
			}
		}
		newFlow.transform.tag = "newFlow";
		newFlow.name = num1.ToString() + "," + num2.ToString();
		newFlow.transform.parent = particle.transform.parent;
		GameObject parent = particle.transform.parent.gameObject;
		GameObject cube1 = parent.transform.FindChild ("Cube" + num1).gameObject;
		GameObject cube2 = parent.transform.FindChild ("Cube" + num2).gameObject;
		// Offset in front of the particle object's z: 0.8 on the 12- and 16-cube boards, 0.42
		// otherwise.
		float delimiter = 0.42f;
		if (cubesCount == 12)
			delimiter = 0.8f;
		if (cubesCount == 16)
			delimiter = 0.8f;
		newFlow.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 90));
		if(direc == Directions.up || direc == Directions.down) {
			newFlow.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 90));
			// Centred between the two cubes; for example, y values of 1 and 3 give 2.
			float posy = (cube1.transform.localPosition.y + cube2.transform.localPosition.y)/2.0f;
			newFlow.transform.localPosition = new Vector3(cube1.transform.localPosition.x, posy, particle.transform.localPosition.z + delimiter);
		}
		if(direc == Directions.left || direc == Directions.right) {
			newFlow.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			float posx = (cube1.transform.localPosition.x + cube2.transform.localPosition.x)/2.0f;
			newFlow.transform.localPosition = new Vector3(posx, cube1.transform.localPosition.y, particle.transform.localPosition.z + delimiter);
		}
	}

	/// <summary>
	/// Maps row x, column y to (x-1)*4+y, so row 3, column 2 gives Cube10. The start cell gives
	/// width*height+2 and the finish gives 0, the sentinels that keepTheFlow skips. Any other
	/// cubesCount returns 20.
	/// </summary>
	static short returnCubeNum(short x, short y) {
		if (cubesCount == 12 || cubesCount == 16) {
			if(x == startX && y == startY) {
				return (short)(width * height + 2);
			} else if (x == finishX && y == finishY)
				return 0;
			else if (x == startX && y == startY)
				return 0;
			return (short)((x - 1) * 4 + y);
		}
		return 20;
	}

	/// <summary>
	/// x is the row and y the column. Returns true only when the current code opens toward the
	/// neighbour and the neighbour's code opens back, so a 1 links up into a 2 but not into a 3.
	/// The bounds tests keep x±1 and y±1 inside 0 to 5. Each negative code opens one way: -1 up, -2
	/// down, -3 right and -4 left.
	/// </summary>
	static bool checkDirection(Directions dir, short x, short y) {
		switch (dir) {
		case Directions.up:
			if(x > 4)
				return false;
			if (field[x, y] == 1 || field[x, y] == 3 || field[x, y] == 5 || field[x, y] == 6 || field[x, y] == 7 || field[x, y] == 9 || field[x, y] == -1) {
				if (field[x + 1, y] == 1 || field[x + 1, y] == 2 || field[x + 1, y] == 4 || field[x + 1, y] == 6 || field[x + 1, y] == 7 || field[x + 1, y] == 8 || field[x + 1, y] == -2) {
					return true;
				}
			}
			return false;
		case Directions.down:
			if(x < 1)
				return false;
			if (field[x, y] == 1 || field[x, y] == 2 || field[x, y] == 4 || field[x, y] == 6 || field[x, y] == 7 || field[x, y] == 8 || field[x, y] == -2) {
				if (field[x - 1, y] == 1 || field[x - 1, y] == 3 || field[x - 1, y] == 5 || field[x - 1, y] == 6 || field[x - 1, y] == 7 || field[x - 1, y] == 9 || field[x - 1, y] == -1) {
					return true;
				}
			}
			return false;
		case Directions.right:
			if(y > 4)
				return false;
			if (field[x, y] == 0 || field[x, y] == 2 || field[x, y] == 3 || field[x, y] == 6 || field[x, y] == 9 || field[x, y] == 8 || field[x, y] == -3) {
				if (field[x, y + 1] == 0 || field[x, y + 1] == 4 || field[x, y + 1] == 5 || field[x, y + 1] == 8 || field[x, y + 1] == 7 || field[x, y + 1] == 9 || field[x, y + 1] == -4) {
					return true;
				}
			}
			return false;
		case Directions.left:
			if(y < 1)
				return false;
			if (field[x, y] == 0 || field[x, y] == 4 || field[x, y] == 5 || field[x, y] == 7 || field[x, y] == 8 || field[x, y] == 9 || field[x, y] == -4) {
				if (field[x, y - 1] == 0 || field[x, y - 1] == 2 || field[x, y - 1] == 3 || field[x, y - 1] == 6 || field[x, y - 1] == 8 || field[x, y - 1] == 9 || field[x, y - 1] == -3) {
					return true;
				}
			}
			return false;
		default:
			return false;
		}
	}
}
