/*
 * Builds a puzzle board from the saved "Level" preference. _arrangesCubes picks a cube count and
 * color scheme and writes them into cheker's static fields, along with the start and finish rows.
 * It then restyles the flows, materials and asteroid effects and lays the cubes out on a grid.
 * Each cube is a clone of startScript.defCube made by _makeOneCube, which draws random side codes,
 * shuffles them over six faces and builds each face through _makeOneSide and _findAngles.
 * getFlowsPos draws the random row for each flow. The template is destroyed only after every clone
 * exists, and cheker.check runs last.
 */
using UnityEngine;
using System;

public class randomLevel : MonoBehaviour {
	/// <summary>
	/// Supplies the scene references used here: the template cube, both flows, materials, texture
	/// arrays, selection colors and the menu.
	/// </summary>
	public StartLevel 	startScript; 	//для заключительной части
	/// <summary>
	/// Set by the level switch to 6, 9 or 16; drives the flow rows, layout, camera distance and
	/// asteroid choice.
	/// </summary>
	private int 		cubeNumber;
	/// <summary>
	/// Scheme index 0, 1 or 2, chosen per level; picks the graphics branch below.
	/// </summary>
	private int			color;
	private short[]		sideColor;
	private short[]  	typeColor;
	
	void Start () {
	}
	
	void Update () {	
	}
	
	/// <summary>
	/// Call once per board: every cube is cloned from startScript.defCube, which is destroyed at
	/// the end.
	/// </summary>
	public void _arrangesCubes(){
		
		int	 			n 		 	 = 0;
		GameObject 		camera 		 = GameObject.FindGameObjectWithTag("MainCamera");
		GameObject 		defCube 	 = startScript.defCube;
		GameObject 		cubesParent  = startScript.defCube.transform.parent.gameObject;
		
		// Levels are stored as negative numbers. Only -6, -9 and -16 configure a board; any other
		// value leaves cubeNumber and color as they already were.
		n = PlayerPrefs.GetInt("Level");
		
		turns.count = 120;	// ограничение на количество ходов для задачки
		
		switch (n){		// determing what felds will be set up
		case -6: 															// 6 level
			color = 0;
			cheker.color = 1;
			cubeNumber = 6;
			break;
		case -9: 
			color = 1;	
			cubeNumber = 9;
			cheker.color = 0;
			break;
		case -16: 
			color = 2;
			cubeNumber = 16;
			cheker.color = 2;
			break;
		default:
			break;
		}
		
		GameObject[] newCubes = new GameObject[cubeNumber];
		// cheker keeps the board state in static fields, all of which are set before cheker.check
		// is called at the end.
		cheker.cubesCount = (short) cubeNumber;
		
		startScript.menu.placeGraphics();
		
		//--------------------------ставим потоки--------------------------
		startScript.startFlow.transform.position = getFlowsPos(out int x, cubeNumber, Flows.StartFlow);
		// x is the 1-based row getFlowsPos drew for the start flow, from 1 up to the number of
		// rows.
		cheker.startX = x;
		cheker.startY = 0;
		
		// The finish row is drawn independently of the start row, so both flows can share a row or
		// sit on different ones.
		startScript.finishFlow.transform.position = getFlowsPos(out x, cubeNumber, Flows.FinishFlow);
		cheker.finishX = x;
		if (cubeNumber == 16) {cheker.finishY = 5;	}	//16 кубиков
		else 		{cheker.finishY = 4;	}				// 6 кубиков, и 9 кубиков
		
		cheker.val1 = 0;		// переменные, если есть грани,
		cheker.val2 = 0;		// которые могут быть соединины с любой другой гранью
		
		//--------------выбираем всю графику для уровня--------------
		GameObject asterGoEff = null;		// asteroids on the background
		// Each branch restyles the gate material, flow lights, TimeAndLevel text color, asteroid
		// texture and both selection colors for one scheme. The asteroid prefab loads only for the
		// cube count that the level switch pairs with that scheme.
		switch(color) {
		case 0:														//------- red dence system
			startScript.VrotMat.color = new Color(0.78f, 0.4f, 0.0f, 1.0f);
			startScript.VrotMat.mainTexture = startScript.vrotTextures[1];
			startScript.startFlow.transform.FindChild("part").particleSystem.startColor = new Color(1.0f, 0.4f, 0.0f, 0.66f);
			startScript.finishFlow.transform.FindChild("part").particleSystem.startColor = new Color(1.0f, 0.4f, 0.0f, 0.66f);
			startScript.startFlow.transform.FindChild("li").light.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
			startScript.finishFlow.transform.FindChild("li").light.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
			foreach (Transform children in startScript.TimeAndLevel.transform) {
				children.gameObject.renderer.material.SetColor("_Color", new Color(0.95f, 0.75f, 0.16f, 1.0f));
			}
			if (cubeNumber == 6) asterGoEff = Resources.Load("asters/asteroides6") as GameObject;
				
			startScript.asterMat.mainTexture = startScript.asterTextures[1];
			
			startScript.Selects[0].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			startScript.Selects[1].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			break;
		case 1: 														//------------- blue dense system
			startScript.VrotMat.mainTexture = startScript.vrotTextures[0];
			startScript.VrotMat.color = new Color(0.25f, 0.49f, 0.69f, 1.0f);
			foreach (Transform children in startScript.TimeAndLevel.transform) {
				children.gameObject.renderer.material.SetColor("_Color", new Color(0.4f, 0.66f, 0.066f, 1.0f));
			}
			if (cubeNumber == 9) asterGoEff = Resources.Load("asters/asteroides9l") as GameObject;
			
			startScript.asterMat.mainTexture = startScript.asterTextures[0];
			
			startScript.Selects[0].color = new Color(0.21f, 0.31f, 0.84f, 0.8f);
			startScript.Selects[1].color = new Color(0.21f, 0.31f, 0.84f, 0.8f);
			break;
		case 2: 														//------------ snow planet
			startScript.VrotMat.mainTexture = startScript.vrotTextures[2];
			startScript.VrotMat.color = new Color(0.78f, 0.4f, 0.0f, 1.0f);
			startScript.startFlow.transform.FindChild("li").light.color = new Color(0.0f, 0.57f, 1.0f, 1.0f);
			startScript.finishFlow.transform.FindChild("li").light.color = new Color(0.0f, 0.57f, 1.0f, 1.0f);
			
			// The old finish particle position is read first so the snow effect can be placed
			// where it was, 0.05 lower on z.
			Vector3 endFlow = startScript.finishFlow.transform.FindChild("part").localPosition; 
			Destroy(startScript.startFlow.transform.FindChild("part").gameObject);
			Destroy(startScript.finishFlow.transform.FindChild("part").gameObject);
			// Swaps both default particle children for partSnow clones: the start one just past
			// the vrot child on z, the end one at the saved finish position.
			GameObject partSnowStart 	= Instantiate(startScript.partSnow, Vector3.zero, Quaternion.identity) as GameObject;
			partSnowStart.transform.parent = startScript.startFlow.transform;
			Vector3 pos = startScript.startFlow.transform.FindChild("vrot").localPosition;
			partSnowStart.transform.localPosition 						= new Vector3 (pos.x, pos.y, pos.z +0.1f);
			partSnowStart.transform.rotation 							= new Quaternion(0.0f, 0.7f, 0.0f, 0.7f);
			
			GameObject partSnowEnd 		= Instantiate(startScript.partSnow, Vector3.zero, Quaternion.identity) as GameObject;
			partSnowEnd.transform.parent = startScript.finishFlow.transform;
			partSnowEnd.transform.localPosition 							= new Vector3(endFlow.x, endFlow.y, endFlow.z - 0.05f);
			partSnowEnd.transform.rotation 								= new Quaternion(0.0f, 0.7f, 0.0f, 0.7f);
			
			foreach (Transform children in startScript.TimeAndLevel.transform) {
				children.gameObject.renderer.material.SetColor("_Color", new Color(0.0f, 0.58f, 1.0f, 1.0f));
			}
			if (cubeNumber == 16) asterGoEff = Resources.Load("asters/asteroides16") as GameObject;
			else	asterGoEff = null;
			
			startScript.asterMat.mainTexture = startScript.asterTextures[2];
			
			startScript.Selects[0].color = new Color(0.84f, 0.6f, 0.21f, 1.0f);
			startScript.Selects[1].color = new Color(0.84f, 0.6f, 0.21f, 1.0f);
			break;
		default:
			break;
		}
		
		// Spawned at the world origin with no parent.
		if (asterGoEff != null) {
			Instantiate(asterGoEff, Vector3.zero, Quaternion.identity);
		}
		
		//-----------построение игрового поля--------------
		GameObject lastCube = defCube;
		// Uniform scale for every cube, shrinking as the grid grows: 1.25, 1.1 and 1 for 6, 9 and
		// 16 cubes.
		float size = 1.5f;
		if (cubeNumber == 6) {
			size = 1.25f;
			float lowR = -1.2f;		//  нижний ряд нижних кубиков
			
			// устанавливаем камеру
			camera.transform.position = new Vector3(2.2f, 0.0f, -8.0f);
			
			// Two rows of three, 1.6 apart in y. Cubes 1-3 run left to right along the bottom and
			// 4-6 sit above them; only cube 1 is kept as lastCube.
			lastCube = _makeOneCube(cubesParent.transform, -0.6f, lowR, 1, size); // 1
			_makeOneCube(cubesParent.transform, 1.1f, lowR, 2, size); 	// 2
			_makeOneCube(cubesParent.transform, 2.7f, lowR, 3, size); 	// 3
			_makeOneCube(cubesParent.transform, -0.6f, lowR + 1.6f, 4, size);	// 4
			_makeOneCube(cubesParent.transform, 1.1f, lowR + 1.6f, 5, size);	// 5
			_makeOneCube(cubesParent.transform, 2.7f, lowR + 1.6f, 6, size);	// 6
			
			RotateOnSide.spawnLocation = new Vector3(3.0f, lowR, 0f);
			
		}
		
		string[] plane = new string[]  {"1","1","1","1","1","1","1"};
		//--------------------------------------------------------------------
		if (cubeNumber == 9) {
			
			float[] xs = new float[]{-0.4f, 1.1f, 2.5f};
			float[] ys = new float[]{-1.9f, -0.47f, 0.9f};
			int xi = 2, yi = 2;
			size = 1.1f;
			
			camera.transform.position = new Vector3(2.2f, 0.0f, -8.0f);
			
			// Walks from the last index down. xi moves right to left and wraps back to 2, and each
			// wrap moves yi down a row. Trace: i=8 lands at (2.5, 0.9), i=6 at (-0.4, 0.9), i=5
			// wraps to (2.5, -0.47), and i=0 ends at (-0.4, -1.9). So Cube1 is bottom-left and
			// Cube9 top-right.
			for (int i = cubeNumber-1; i >= 0 ; i--) {
				newCubes[i] 			= lastCube = _makeOneCube(cubesParent.transform, xs[xi], ys[yi], (short) (i + 1), size);
				xi--; 	if (xi == -1) 	xi = 2;
				if (xi == 2) yi--;
			}
			
			
			RotateOnSide.spawnLocation = new Vector3(3.0f, -1.3f, 0f);
		}
		
		if (cubeNumber == 16) {
			
			float[] xs = new float[]{-0.8f, 0.6f, 2.0f, 3.4f};
			float[] ys = new float[]{-2.3f, -0.87f, 0.5f, 1.87f};
			int xi = 3, yi = 3;
			size = 1f;
			
			camera.transform.position = new Vector3(2.2f, 0.0f, -9.0f);
			
			// Same walk on a 4 by 4 grid: Cube16 lands at (3.4, 1.87) and Cube1 at (-0.8, -2.3).
			// The camera sits one unit further back for this larger board.
			for (int i = cubeNumber-1; i >= 0 ; i--) {
				newCubes[i] 				= 	lastCube  = _makeOneCube(cubesParent.transform, xs[xi], ys[yi], (short) (i + 1), size);
				xi--; 	if (xi == -1) 	xi = 3;
				if (xi == 3) yi--;
			}
			
			RotateOnSide.spawnLocation = new Vector3(3.5f, -0.9f, 0f); //	 где появляется объект, упавший со стороны.		
		}
		
				
		//to avoid mistakes with tags just delete base cube
		defCube.transform.tag = string.Empty;
		// Destroy takes effect at the end of the frame, so the tag is replaced just before it.
		// This call must follow the last _makeOneCube, since every clone is instantiated from this
		// template.
		Destroy(startScript.defCube);

		// lastCube is Cube1 in all three layouts.
		lastCube.GetComponent<RotateOnSide>().showSelectAndClone();
		
		cheker.check();
		
	}
	
	/// <summary>
	/// Clones the template at (x, y, 0) under parent, tags it "cube", names it Cube plus num, and
	/// gives it six random faces. Scale is applied only after the faces are attached, so their
	/// local offsets scale with the cube.
	/// </summary>
	private GameObject _makeOneCube (Transform parent, float x, float y, short num, float size) {
		
		GameObject curCube = Instantiate(startScript.defCube, new Vector3(x, y, 0), Quaternion.identity) as GameObject;
		curCube.transform.parent  	= parent;
		curCube.transform.tag 		= "cube";
		curCube.name 			 	= "Cube" + num;
		
		
		string[] mySides  	= new string[6];
		string[] mySidesTypes = new string[6];
		CubeInfo	cube 			= curCube.GetComponent<CubeInfo>();
		cube.typePlane 				= new short[6];
		cube.colorPlane				= new short[6];
		
		
		// The int overload excludes the max, so this draws 0-19. Values 0, 6 and 7 pick their own
		// side-code sets; all other values fall to the default, which has a single "2".
		int randomType = UnityEngine.Random.Range(0, 20);
		switch (randomType) {
		case 0:
		mySides  	= new string[6]    {"0","0","2","1","0","0"};
			break;
		case -4:
		mySides  	= new string[6]    {"2","0","0","0","2","0"};
			break;
		case 6:
		mySides  	= new string[6]    {"0","2","0","1","1","0"};
			break;
		case 7:
		mySides  	= new string[6]    {"0","0","3","0","2","0"};
			break;
		default:
		mySides  	= new string[6]    {"0","0","2","0","0","0"};
			break;
		}
		
		
		// перемешиваем погранечность
		string newSide;
		// Twenty random pair swaps move the codes among the six faces. Draws where both indices
		// match are skipped, and the number of each code never changes.
		for (int i = 0; i<20;i++){
			int val1 = UnityEngine.Random.Range(0,6);
			int val2 = UnityEngine.Random.Range(0,6);
			if (val1 != val2) {
				newSide  		  = mySides[val1];
				mySides[val1] 	  = mySides[val2];
				mySides[val2] 	  = newSide;
			}
		}
		//-------
		for (int i = 0; i < 6; i++){
			// Each side code maps to a random type range: "1" to 0-1, "2" to 2-5, "3" to 6-9 and
			// "0" to 10-13. _findAngles later turns the type into a rotation.
			switch (mySides[i]){
				 case "1": 	mySidesTypes[i] = UnityEngine.Random.Range(0,2).ToString();		break;
				case "2": 	mySidesTypes[i] = UnityEngine.Random.Range(2,6).ToString();		break;
				case "3": 	mySidesTypes[i] = UnityEngine.Random.Range(6,10).ToString();		break;
				case "0":	mySidesTypes[i] = UnityEngine.Random.Range(10,14).ToString();	break;
			}
			cube.colorPlane[i] 			= (short) cheker.color;
			cube.typePlane[i]			= (short) System.Int32.Parse(mySidesTypes[i]);
			// Prefixing color+1 forms the prefab name. For example, color 0 with code "2" gives
			// "12", loaded as Planes/12; _findAngles reads the code back from the second
			// character.
			mySides[i]					= (cheker.color + 1) + mySides[i]; //	   просто чтобы 6 сразу строить
		}
		
		//to be less customisation, i use the same cube's base
		_makeOneSide (curCube, Side.face, mySides[0], mySidesTypes[0]);		// определить номер плоскости по планам	
		_makeOneSide (curCube, Side.back, mySides[1], mySidesTypes[1]);		// передать ориентацию плоскости и её тип
		
		_makeOneSide (curCube, Side.top, mySides[2], mySidesTypes[2]);		// Теперь я универсализировал
		_makeOneSide (curCube, Side.bot, mySides[3], mySidesTypes[3]);		// процесс создания плоскостей для любых кубиков
		
		_makeOneSide (curCube, Side.right, mySides[4], mySidesTypes[4]);
		_makeOneSide (curCube, Side.left, mySides[5], mySidesTypes[5]);
		
		//--------------------
		curCube.transform.localScale = new Vector3 (size, size, size);
		curCube.GetComponent<RotateOnSide>().Start2();		
		return curCube;
	}
	
	/// <summary>
	/// Draws a 1-based row with an exclusive upper bound, returned through pos: 1-2 for 6 cubes,
	/// 1-3 for 9 and 1-4 for 16. The start flow takes the left x and the finish flow the right x at
	/// that row's height; for example, 9 cubes, row 3, finish gives (2.98, 0.84, -0.6). Any other
	/// count returns the zero vector and pos 0.
	/// </summary>
	private Vector3	getFlowsPos (out int pos, int cubesCount, Flows flow) {
		Vector3 result = new Vector3();
		pos = 0;
		// собственно обсолютно рандомные, старт и финиш по разным сторонам
		switch (cubesCount) {
			case 6: 
				pos = UnityEngine.Random.Range(1, 3);
				if (pos == 1) {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.53f, -1.27f, -0.65f);
					else 							result = new Vector3 (3.3f, -1.27f, -0.65f);
				} else {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.53f, 0.37f, -0.65f);
					else 							result = new Vector3 (3.3f, 0.37f, -0.65f);
				}
				break;
				
			case 9: 
				pos = UnityEngine.Random.Range(1, 4);
				if (pos == 1) {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.24f, -1.93f, -0.6f);
					else 							result = new Vector3 (2.98f, -1.93f, -0.6f);
				} else if (pos == 2) {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.24f, -0.56f, -0.6f);
					else 							result = new Vector3 (2.98f, -0.53f, -0.6f);
				} else {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.24f, 0.84f, -0.6f);
					else 							result = new Vector3 (2.98f, 0.84f, -0.6f);
				}
				break;
				
			case 16:
				pos = UnityEngine.Random.Range(1, 5);
				if (pos == 1) {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.53f, -2.3f, -0.6f);
					else 							result = new Vector3 (3.84f, -2.3f, -0.6f);
				} else if (pos == 2) {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.53f, -0.93f, -0.6f);
					else 							result = new Vector3 (3.84f, -0.93f, -0.60f);
				} else if (pos == 3) {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.53f, 0.48f, -0.6f);
					else 							result = new Vector3 (3.84f, 0.48f, -0.6f);
				} else {
					if (flow == Flows.StartFlow) 	result = new Vector3 (-1.53f, 1.75f, -0.6f);
					else 							result = new Vector3 (3.84f, 1.75f, -0.6f);
				}
				break;
				
			default:
				break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Instantiates the Planes prefab named by plane, offsets it by scale along the side's axis and
	/// turns it 90 or 180 degrees about X or Y. The child is named after the side, from face "1" to
	/// left "6".
	/// </summary>
	private void _makeOneSide (GameObject parent, Side side, string plane, string type) {
		float		x = 0.0f, y = 0.0f, z = 0.0f, xrot = 0.0f, yrot = 0.0f;
		float		scale = 0.469f;				// по моему вполне нормально.
		String		path = "Planes/"+ plane;
		GameObject	curPrefab = Resources.Load(path) as GameObject;
		
		GameObject curObject = Instantiate(curPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		switch(side) {
		case Side.face: 	z = -scale; 	curObject.transform.tag = "faceSide";	break;
		case Side.back: 	z =  scale; 	xrot = 180.0f; 		curObject.transform.tag = "backSide"; 	break;
		case Side.top: 		y =  scale; 	xrot = 90.0f; 		curObject.transform.tag = "topSide"; 	break;
		case Side.bot: 		y = -scale; 	xrot = -90.0f; 		curObject.transform.tag = "botSide"; 	break;
		case Side.right: 	x =  scale; 	yrot = -90.0f; 		curObject.transform.tag = "rightSide"; 	break;
		case Side.left: 	x = -scale; 	yrot = 90.0f; 		curObject.transform.tag = "leftSide"; 	break;
		
		}
		curObject.name = ((int) side + 1).ToString();
		// Parenting comes before localPosition, so the offset is measured in the cube's own space.
		curObject.transform.parent 			= parent.transform;
		curObject.transform.localPosition 	= new Vector3 (x, y, z);
		curObject.transform.localEulerAngles= _findAngles(plane, type, xrot, yrot);
		
		
	}
	
	/// <summary>
	/// plane[1] is the side code, and type selects a Z rotation in quarter turns while x and y come
	/// from the caller. For example, code '2' with type "3" gives (x, y, 90). A type outside the
	/// code's range logs an error and returns zero, and so does an unknown code.
	/// </summary>
	private Vector3 _findAngles(string plane, string type, float x, float y) {
		
		switch(plane[1]) {
		case '1': 
			if (type == "1") 		return new Vector3 (x, y, 0);
			else if (type == "0") 	return new Vector3 (x, y, 90.0f);
			else {	Debug.Log ("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " +  type); 
			} 	return Vector3.zero;
			
		case '2':
			if (type == "2") return new Vector3 (x, y, 180.0f);
			else if (type == "3") 	return new Vector3 (x, y, 90.0f);
			else if (type == "4") 	return new Vector3 (x, y, 0);
			else if (type == "5") 	return new Vector3 (x, y, 270.0f);
			else {	Debug.Log ("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " +  type); 
			} 	return Vector3.zero;
			
		case '3': 
			if (type == "7") 		return new Vector3 (x, y, 0);
			else if (type == "8") 	return new Vector3 (x, y, 90.0f);
			else if (type == "6") 	return new Vector3 (x, y, 180.0f);
			else if (type == "9")   return new Vector3 (x, y, 270.0f);
			else {	Debug.Log ("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " +  type);
			} 	return Vector3.zero;
			
		case '0':
			if (type == "10") 					return new Vector3 (x, y, 0);
			else if (type == "11") 	return new Vector3(x, y, 90.0f);
			else if (type == "12") 	return new Vector3(x, y, 180.0f);
			else if (type == "13") 	return new Vector3(x, y, 270.0f);
			else {	Debug.Log ("ERROR! Wrong plane: " + plane[0] + plane[1] + " with type " +  type);
			} 	return Vector3.zero;
			
		default:	return Vector3.zero;
		}
	}
}
