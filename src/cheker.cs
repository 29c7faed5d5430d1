/*
 * Decides whether the player has linked a start cell to a finish cell through the faces now shown
 * on the level's cubes. On a win, or when turns run out, it ends the game, and it draws particle
 * links between connected cubes. `check` picks a handler by `cubesCount`: for 2, 4, 6 and 9 cubes
 * the handler normalizes face types with `defineFaceTypes`, fills a 5x5 `field` whose border stays
 * 15, and runs `findWay` and then `connectCubes`. For 12 and 16 cubes the inputs are copied to
 * `Check9more` instead. All state is static and shared, so callers must set the start, finish,
 * `val1`, `val2`, `color` and `cubesCount` fields before calling `check`.
 */
using UnityEngine;

public class cheker : MonoBehaviour {
	/// <summary>
	/// Face types on a 5x5 grid. The first index is the row that up and down move along, the second
	/// is the column that left and right move along, and 15 marks a blank cell with no openings.
	/// </summary>
	private static short[,] field;
	/// <summary>
	/// Predecessor table indexed by the numbers from `returnCubeNum`: way[n] holds the number of
	/// the cell a link came from, or -1 when none was recorded.
	/// </summary>
	private static short[] way;
	
	/// <summary>
	/// Interior size of the grid; every handler here sets both to 3, so with its border the grid is
	/// 5x5, the size the loops below hard-code.
	/// </summary>
	public static int width;
	public static int height;
	public static int startX;
	public static int startY;
	
	public static int finishX;
	public static int finishY;
	
	/// <summary>
	/// Face types written into the start and finish cells so `checkDirection` can test links into
	/// them.
	/// </summary>
	public static int val1;
	public static int val2;
	/// <summary>
	/// Selects the particle look in `keepTheFlow`: 1 tints the particles orange, and 2 picks the
	/// snow prefab on 6 and 9 cube levels.
	/// </summary>
	public static int color;

	/// <summary>
	/// Selects the handler in `check`, the cube numbering in `returnCubeNum`, and the prefab and
	/// height of flows in `keepTheFlow`.
	/// </summary>
	public static short cubesCount;
	public static GameObject[] cubes;

	void Start () {

		cubes = GameObject.FindGameObjectsWithTag("cube");
	}

	public static void check(){
		// Refetched on every call so the list matches the cubes now in the scene. Counts other
		// than 2, 4, 6, 9, 12 and 16 do nothing.
		cubes = GameObject.FindGameObjectsWithTag("cube");
		switch(cubesCount){
			case 2:
				_check2();
				break;
			case 4:
				_check4();
				break;
			case 6:
				_check6();
				break;
			case 9:
				_check9();
				break;
			case 12:
				// Width and height are not copied; `Check9more` gets only the endpoints, their
				// types and the colour.
				Check9more.startX = startX;
				Check9more.startY = startY;
				Check9more.finishX = finishX;
				Check9more.finishY = finishY;
				Check9more.val1 = val1;
				Check9more.val2 = val2;
				Check9more.color = color;

				Check9more.check(cubesCount);
				break;
			case 16:
				Check9more.startX = startX;
				Check9more.startY = startY;
				Check9more.finishX = finishX;
				Check9more.finishY = finishY;
				Check9more.val1 = val1;
				Check9more.val2 = val2;
				Check9more.color = color;

				Check9more.check(cubesCount);
				break;
		}
	}

	private static void _check9(){
		cubesCount = 9;
		// Runs first so the `typePlane` values read below already match each face's current
		// rotation.
		defineFaceTypes();

		width = 3;
		height = 3;
		
		way = new short[(width + 2) * (height + 2)];
		
		field = new short[width + 2, height + 2];
		
		for(short i=0; i<(width+2);i++){
			for(short j=0; j<(height+2);j++){
				// Every cell starts as 15, which `checkDirection` never treats as open, so the
				// border and any slot without a cube block the path.
				field[i,j]=15;
			}
		}
		foreach(GameObject currentCube in cubes){
			
			int result;
			// The face object's name is a number counted from 1; subtracting one gives the index
			// into `typePlane`, e.g. face "3" reads typePlane[2].
			int.TryParse(currentCube.GetComponent<RotateOnSide>().faceSide.name,out result);
			result--;
			
			// Cube names fix the layout row by row: CubeN sits at row (N-1)/3+1, column (N-1)%3+1,
			// so Cube6 goes to field[2,3].
			if(currentCube.name == "Cube1"){
				field[1,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube2"){
				field[1,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube3"){
				field[1,3] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube4"){
				field[2,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube5"){
				field[2,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube6"){
				field[2,3] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube7"){
				field[3,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube8"){
				field[3,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube9"){
				field[3,3] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}
			
		}
	

		Debug.Log("-----real--------");
		// Prints row 4 first so the log shows the grid with its top row above.
		for(short i=4;i>=0;i--){
			Debug.Log(field[i,0] +" "+field[i,1] +" "+field[i,2] +" "+field[i,3] +" "+field[i,4] );
		}
		
		// Clears the predecessor table so links from a previous check don't survive.
		for(short i=0;i<(width+2)*(height+2);i++){
			way[i] = -1;
		}
		
		
		
		// `findWay` runs first, so the game-over decision comes before the flows are drawn.
		findWay();
		connectCubes();
	}

	private static void _check2(){
		cubesCount = 2;
		defineFaceTypes();
		
		width = 3;
		height = 3;
		
		way = new short[(width + 2) * (height + 2)];
		
		field = new short[width + 2, height + 2];
		
		for(short i=0; i<(width+2);i++){
			for(short j=0; j<(height+2);j++){
				field[i,j]=15;
			}
		}
		
		foreach(GameObject currentCube in cubes){
			
			int result;
			int.TryParse(currentCube.GetComponent<RotateOnSide>().faceSide.name,out result);
			result--;
			
			// Two cubes fill row 1, columns 1 and 2; the rest of the grid stays 15.
			if(currentCube.name == "Cube1"){
				field[1,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube2"){
				field[1,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}
			
		}
		
		Debug.Log("-----real--------");
		for(short i=4;i>=0;i--){
			Debug.Log(i + " real "+ field[i,0] +" "+field[i,1] +" "+field[i,2] +" "+field[i,3] +" "+field[i,4] );
		}
		
		for(short i=0;i<(width+2)*(height+2);i++){
			way[i] = -1;
		}

		findWay();
		connectCubes();
	}
	
	private static void _check4(){
		cubesCount = 4;
		defineFaceTypes();
		
		width = 3;
		height = 3;
		
		way = new short[(width + 2) * (height + 2)];
		
		field = new short[width + 2, height + 2];
		
		for(short i=0; i<(width+2);i++){
			for(short j=0; j<(height+2);j++){
				field[i,j]=15;
			}
		}
		
		foreach(GameObject currentCube in cubes){
			
			int result;
			int.TryParse(currentCube.GetComponent<RotateOnSide>().faceSide.name,out result);
			result--;
			
			// Four cubes fill a 2x2 block at rows 1 to 2, columns 1 to 2.
			if(currentCube.name == "Cube1"){
				field[1,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube2"){
				field[1,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube3"){
				field[2,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube4"){
				field[2,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}
			
		}
		
		Debug.Log("-----real--------");
		for(short i=4;i>=0;i--){
			Debug.Log(i + " real "+ field[i,0] +" "+field[i,1] +" "+field[i,2] +" "+field[i,3] +" "+field[i,4] );
		}
		
		for(short i=0;i<(width+2)*(height+2);i++){
			way[i] = -1;
		}
		
		findWay();
		connectCubes();
	}
	private static void _check6(){
		cubesCount = 6;
		defineFaceTypes();
		
		width = 3;
		height = 3;
		
		way = new short[(width + 2) * (height + 2)];
		
		field = new short[width + 2, height + 2];
		
		for(short i=0; i<(width+2);i++){
			for(short j=0; j<(height+2);j++){
				field[i,j]=15;
			}
		}
		
		foreach(GameObject currentCube in cubes){
			
			int result;
			int.TryParse(currentCube.GetComponent<RotateOnSide>().faceSide.name,out result);
			result--;
			
			// Six cubes fill rows 1 and 2, three columns each, and row 3 stays blank. This handler
			// logs nothing.
			if(currentCube.name == "Cube1"){
				field[1,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube2"){
				field[1,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube3"){
				field[1,3] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube4"){
				field[2,1] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube5"){
				field[2,2] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}else if(currentCube.name == "Cube6"){
				field[2,3] = currentCube.GetComponent<CubeInfo>().typePlane[result];
			}
			
		}
		

		for(short i=0;i<(width+2)*(height+2);i++){
			way[i] = -1;
		}
		
		findWay();
		connectCubes();
	}
	/// <summary>
	/// Rewrites the shown face's type in each cube's `typePlane` to the variant matching its z
	/// rotation, keeping the family of the stored type.
	/// </summary>
	private static void defineFaceTypes(){

		foreach(GameObject currentCube in cubes){
			
			int result;
			int.TryParse(currentCube.GetComponent<RotateOnSide>().faceSide.name,out result);
			result--;
			// Face indexes above 6 are skipped and leave that cube unchanged.
			if(result > 6){
				continue;
			}
			int current = currentCube.GetComponent<CubeInfo>().typePlane[result];
			// This return leaves the whole method, so cubes later in the list are not normalized
			// either.
			if(currentCube.GetComponent<CubeInfo>().typePlane[1] == -100){//если еще не вычислялись типы
				return;
			}
			// Types 0 and 1 are the two straight pieces: 90 or 270 degrees gives 0 (open left and
			// right), and 0 or 180 gives 1 (open up and down).
			if(current == 1 || current == 0){
				// Euler angles come in the range 0 to 360, so rounding 359.6 gives 360 and the
				// modulo turns it back into 0. Angles not on a multiple of 90 leave the type as it
				// was.
				int angle = Mathf.RoundToInt(currentCube.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				if(angle == 90 || angle == 270){
					currentCube.GetComponent<CubeInfo>().typePlane[result] = 0;
				}
				if(angle == 0 || angle == 180){
					currentCube.GetComponent<CubeInfo>().typePlane[result] = 1;
				}
			}

			// Each branch tests `current`, which is read before any write, so only one family is
			// rewritten per cube. Types 6 to 9 are three-way pieces; e.g. 0 degrees gives 7, open
			// up, down and left.
			if(current == 6 ||current == 7 ||current == 8 ||current == 9){
				int angle = Mathf.RoundToInt(currentCube.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				switch(angle){
					case 0:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 7;
						break;
					case 90:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 8;
						break;
					case 180:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 6;
						break;
					case 270:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 9;
						break;
				}
			}
			// Types 2 to 5 are corners; at 0 degrees the piece is 2, open down and right.
			if(current == 2 ||current == 3 ||current == 4 ||current == 5){
				int angle = Mathf.RoundToInt(currentCube.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				switch(angle){
					case 0:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 2;
						break;
					case 90:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 3;
						break;
					case 180:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 5;
						break;
					case 270:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 4;
						break;
				}
			}
			// Types 11 to 14 cycle the same way but have no openings in `checkDirection`.
			if(current == 11 ||current == 12 ||current == 13 ||current == 14){
				int angle = Mathf.RoundToInt(currentCube.GetComponent<RotateOnSide>().faceSide.transform.eulerAngles.z) % 360;
				switch(angle){
					case 0:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 11;
						break;
					case 90:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 12;
						break;
					case 180:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 13;
						break;
					case 270:
						currentCube.GetComponent<CubeInfo>().typePlane[result] = 14;
						break;
				}
			}
			
		}

		return;
	}
	
	/// <summary>
	/// Walks every cell once. For every side where `checkDirection` finds two matching openings, it
	/// records the link in `way` and asks `keepTheFlow` to draw it, whether or not the cell is
	/// reachable from the start.
	/// </summary>
	private static bool connectCubes(){
		
		bool loop = true;
		
		short currentVal;
		
		short[,] temp = new short[width+2,height+2];
		
		for(short i = 0;i<5;i++){
			for(short j=0;j<5;j++){
				temp[i,j] = field[i,j];
			}
		}
		// The endpoint types are written into `field` again, matching what `findWay` already
		// stored, so the checks below see them.
		field[startX,startY] = (short)val1;
		field[finishX,finishY] = (short)val2;
		
		temp[startX,startY] = 20;
		temp[finishX,finishY] = 19;
		
		currentVal = 20;
		// loop is cleared at the top and never set again, so this loop makes exactly one pass
		// over the grid.
		while(loop){
			loop = false;

			
			for(short k=0;k<width+2;k++){
				for(short j=0;j<height+2;j++){
					
						// j is the row and k the column; each side is tested only when its
						// neighbour lies inside the 5x5 grid.
						if(j>0 ){
							if(checkDirection(Directions.down,j,k)){
								short col = (short)(j-1);
								
								// Links to an endpoint or between equal numbers are dropped inside
								// `keepTheFlow`, and a pair found again from the other side is
								// dropped there by name.
								short num1 = returnCubeNum(j,k);
								short num2 = returnCubeNum(col,k);
								way[num2] = num1;
								temp[j-1, k] = (short)(currentVal+1);
								keepTheFlow(Directions.down,num1,num2);
							}
						}
						
						if(j<4){
							if(checkDirection(Directions.up,j,k)){
								short col = (short)(j+1);
								short num1 = returnCubeNum(j,k);
								short num2 = returnCubeNum(col,k);
								way[num2] = num1;
								temp[j+1, k] = (short)(currentVal+1);
								keepTheFlow(Directions.up,num1,num2);
							}
						}
						
						
						
						if(k>0){
							if(checkDirection(Directions.left,j,k)){
								short col = (short)(k-1);
								short num1 = returnCubeNum(j,k);
								short num2 = returnCubeNum(j,col);
								
								way[num2] = num1;
								temp[j, k-1] = (short)(currentVal+1);
								keepTheFlow(Directions.left,num1,num2);
							}
						}
						
						if(k< 4){
							if(checkDirection(Directions.right,j,k)){
								short col = (short)(k+1);
								short num1 = returnCubeNum(j,k);
								short num2 = returnCubeNum(j,col);
								
								way[num2] = num1;
								temp[j, k+1] = (short)(currentVal+1);
								keepTheFlow(Directions.right,num1,num2);
							}
						}
						
						
						currentVal++;
						if(currentVal-20 > (width+2) * (height+2) ){
							loop = false;
						}
				}
			}
			
		}
		
		return true;
	}
	
	/// <summary>
	/// Spreads a breadth-first wave from the start cell. temp holds 20 at the start, 19 at the
	/// finish and the face types (0 to 15) elsewhere, and each pass turns every unvisited linked
	/// neighbour of a cell valued currentVal into currentVal+1.
	/// </summary>
	private static bool findWay(){
		
		bool loop = true;
		bool win = false;
		
		short currentVal;
		
		short[,] temp = new short[width+2,height+2];
		
		for(short i = 0;i<5;i++){
			for(short j=0;j<5;j++){
				temp[i,j] = field[i,j];
			}
		}
		field[startX,startY] = (short)val1;
		field[finishX,finishY] = (short)val2;
		
		// Both marks sit above every face type. The finish stays below 20 so the wave can still
		// enter it, and its value leaving 19 is how arrival is detected.
		temp[startX,startY] = 20;
		temp[finishX,finishY] = 19;
		
		currentVal = 20;
		while(loop){
			loop = false;
			
			
			for(short k=0;k<width+2;k++){
				for(short j=0;j<height+2;j++){
					
					// Only the current wave front expands: on pass 1 just the start (20), on pass
					// 2 the cells marked 21.
					if(currentVal == temp[j,k]){
						
						
						
						// A value under 20 means the cell has not been reached yet.
						if(j>0 && temp[j-1,k]<20){
							if(checkDirection(Directions.down,j,k)){
								short col = (short)(j-1);

								short num1 = returnCubeNum(j,k);
								short num2 = returnCubeNum(col,k);
								// Records where the wave came from, keyed by the neighbour's cell
								// number.
								way[num2] = num1;
								temp[j-1, k] = (short)(currentVal+1);
							}
						}
						
						if(j<4 && temp[j+1,k]<20){
							if(checkDirection(Directions.up,j,k)){
								short col = (short)(j+1);
								short num1 = returnCubeNum(j,k);
								short num2 =  returnCubeNum(col,k);
								way[num2] = num1;
								temp[j+1, k] = (short)(currentVal+1);
							}
						}
						
						
						
						if(k>0 && temp[j,k-1]<20){
							if(checkDirection(Directions.left,j,k)){
								short col = (short)(k-1);
								short num1 = returnCubeNum(j,k);
								short num2 =  returnCubeNum(j,col);
								
								way[num2] = num1;
								temp[j, k-1] = (short)(currentVal+1);
							}
						}
						
						if(k< 4 && temp[j,k+1]<20){
							if(checkDirection(Directions.right,j,k)){
								short col = (short)(k+1);
								short num1 = returnCubeNum(j,k);
								short num2 =  returnCubeNum(j,col);
								
								way[num2] = num1;
								temp[j, k+1] = (short)(currentVal+1);
							}
						}
						
					}
				}
			}
			
			// Set back to true after each pass, so the wave keeps going until the finish is
			// reached or the cap below is hit.
			currentVal++;
			loop = true;
			
			if(temp[finishX,finishY] != 19){ //если конец мира найден
				loop = false;
				win = true;
			}
			
			// Stops after 26 passes, one more than the 25 cells, so a finish that cannot be
			// reached still ends the search.
			if(currentVal-20 > (width+2) * (height+2) ){
				loop = false;
			}
		}
		
		Debug.Log("-----temp--------");
		for(short j=4; j >= 0; j--){
			Debug.Log(temp[j,0] +" "+temp[j,1] +" "+temp[j,2] +" "+temp[j,3] +" "+temp[j,4] );
		}
		
		
		if(turns.count <= 0 || win){//если кол-во ходов 0 или конец найден
			RotateOnSide.endOfGame = true; //не вращать кубы
			// Reset to false so running out of turns shows the losing end screen; it is set to
			// true just below on a win.
			endGameScript.win = false;
			
			if(win){ //если выиграл уровень открыть следующий
				endGameScript.win = true;
				// Progress is kept per world under three keys, and each key equal to the finished
				// level moves on by one. E.g. level 5 with curentLava 5 and curentEarth 3 sets
				// curentLava to 6 and leaves curentEarth at 3.
				int curentLava = PlayerPrefs.GetInt("curentLava");
				int curentEarth = PlayerPrefs.GetInt("curentEarth");
				int curentSnow = PlayerPrefs.GetInt("curentSnow");
				int level = PlayerPrefs.GetInt("Level");
				if(level != 20){	
					if(curentLava == level){
						PlayerPrefs.SetInt("curentLava", level+1);
					}
					if(curentEarth == level){
						PlayerPrefs.SetInt("curentEarth",level+1);
					}
					if(curentSnow == level){
						PlayerPrefs.SetInt("curentSnow",level+1);
					}
					// Finishing level 10 also sets curentEarth to 11, whatever it held.
					if(level==10){
						PlayerPrefs.SetInt("curentEarth",11);
					}
					if(level==20){
						PlayerPrefs.SetInt("curentSnow",21);
					}
				}

				Debug.Log("WIN");
			}
			// The end screen is shown both on a win and when turns run out.
			endGameScript.showEnd();
		}
		return true;
	}

	/// <summary>
	/// Places one particle link between cubes num1 and num2 under the parent of the object tagged
	/// "particle".
	/// </summary>
	private static void keepTheFlow(Directions direc, short num1, short num2){
		// width*height+2 (11 on this 3x3 grid) and 0 are the numbers `returnCubeNum` gives the
		// endpoints, which have no cube object to link to.
		if(num1 == width * height + 2 || num2 == width * height + 2 || num1 == 0 || num2 == 0 )
			return;
		
		if(num1 == num2){

			return;
		}
		
		GameObject[] tempFlow = GameObject.FindGameObjectsWithTag("newFlow");
		if(tempFlow.Length>0){
			for(short k = 0; k<tempFlow.Length; k++){
				// Flows are named num1*10+num2, so cubes 2 and 5 give "25". Matching "52" as well
				// keeps the same pair from being drawn twice when it is found from the other side.
				if(tempFlow[k].name == (num1*10+num2).ToString() || tempFlow[k].name == (num2*10+num1).ToString()){
					return;
				}
			}
		}
		
		GameObject particleSides = GameObject.FindGameObjectWithTag("particle");
		
		GameObject particleFlow = (GameObject)Resources.Load("cubesConnect");
		// Six and nine cube levels use their own prefab, with a snow variant when color is 2.
		if(cubesCount == 6 || cubesCount == 9){
			if(color == 2){
				particleFlow = (GameObject)Resources.Load("cubesConnectSnow9");
			}else{
				particleFlow = (GameObject)Resources.Load("cubesConnect9");
			}
		}
		
		GameObject newFlow = Instantiate (particleFlow, Vector3.zero, Quaternion.identity) as GameObject;
		
		if(color == 1){
			foreach (Transform childTransform in newFlow.transform) {
				childTransform.particleSystem.startColor = new Color(1f,0.4f,0f,0.66f);
			}
		}

		newFlow.transform.tag = "newFlow";
		newFlow.name = (num1*10+num2).ToString();
		
		newFlow.transform.parent = particleSides.transform.parent;
		GameObject currentLevel = particleSides.transform.parent.gameObject;

		// Cube objects are found by the name "Cube" plus the number, so `returnCubeNum` must give
		// numbers that match those names.
		GameObject cube1 = currentLevel.transform.FindChild("Cube"+num1).gameObject;
		GameObject cube2 = currentLevel.transform.FindChild("Cube"+num2).gameObject;
		// Offset of the flow along z from the particle object, set by the cube count.
		float distance = 0.42f;
		if(cubesCount == 4){
			distance = 0.6f;
		}else if(cubesCount == 2){
			distance = 0.6f;
		}else if(cubesCount == 6){
			distance = 0.7f;
		}else if(cubesCount == 9){
			distance = 0.76f;
		}
		
		newFlow.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
		// Up and down links run along local y: the flow is turned 90 degrees and placed halfway
		// between the two cubes' y positions.
		if(direc == Directions.down || direc == Directions.up){
			newFlow.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			newFlow.transform.localPosition = new Vector3(cube1.transform.localPosition.x,(cube1.transform.localPosition.y + cube2.transform.localPosition.y)/2, particleSides.transform.localPosition.z + distance);
		}
		
		// Left and right links run along local x, unrotated, halfway between the two cubes' x
		// positions.
		if(direc == Directions.left || direc == Directions.right){
			newFlow.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			newFlow.transform.localPosition = new Vector3((cube1.transform.localPosition.x + cube2.transform.localPosition.x)/2,cube1.transform.localPosition.y, particleSides.transform.localPosition.z + distance);
		}
	}

	
	/// <summary>
	/// Maps a grid cell to the cube number used in `way` and in cube names. The endpoints get 0 and
	/// width*height+2 (11), and which endpoint gets which depends on `cubesCount`.
	/// </summary>
	private static short returnCubeNum(short x, short y){
		if(cubesCount == 2){
			if(x == startX && y == startY){
				return 0;
			}
			if(x == finishX && y == finishY){
				return (short)(width * height + 2);
			}
			// For two cubes in row 1, field[1,2] gives 1+2-1 = 2, i.e. Cube2.
			return (short)(x+y-1);
		}else if(cubesCount == 6){
			if(x == startX && y == startY){
				return (short)(width * height + 2);
			}
			if(x == finishX && y == finishY){
				return (short)(0);
			}
			if(x == startX && y == startY){
				return (short)(0);
			}
			if(x == finishX && y == finishY){
				return  (short)(width * height + 2);
			}
			// Row-major over three columns: field[2,3] gives (2-1)*3+3 = 6, i.e. Cube6.
			return (short)((x-1)*3+y);
		}else if(cubesCount == 9){
			if(x == startX && y == startY){
				return (short)(width * height + 2);
			}
			if(x == finishX && y == finishY){
				return (short)(0);
			}
			if(x == startX && y == startY){
				return (short)(0);
			}
			if(x == finishX && y == finishY){
				return  (short)(width * height + 2);
			}
			return (short)((x-1)*3+y);
		}
		
		// For four cubes the 2x2 block is numbered 1 to 4 row by row, and these cells are checked
		// before the endpoints.
		if(x == 1){
			if(y == 1 ){
				return 1;
			}
			if(y == 2){
				return 2;
			}
		}else if(x == 2){
			if(y == 1 ){
				return 3;
			}
			if(y == 2){
				return 4;
			}
		}
		
		if(x == startX && y == startY){
			return (short)(width * height + 2);
		}
		if(x == finishX && y == finishY){
			return (short)(0);
		}
		
		// Any other cell gets 20, which still fits in the 25-entry `way` table.
		return 20;
	}
	
	/// <summary>
	/// The lists give each face type's openings: 0 left-right, 1 up-down, 2 down-right, 3 up-right,
	/// 4 down-left, 5 up-left, 6 up-down-right, 7 up-down-left, 8 down-left-right, 9 up-left-right;
	/// other values such as 15 open nowhere. A link needs the cell open toward the neighbour and
	/// the neighbour open back.
	/// </summary>
	private static bool checkDirection(Directions dir, short x, short y){
		
		switch (dir){
		case Directions.up :
			// Row 4 is the last row, so nothing lies above it.
			if(x>3){
				return false;
			}
			if(field[x,y] == 1 || field[x,y] == 3 || field[x,y] == 5|| field[x,y] == 6 ||field[x,y] == 7 ||field[x,y] == 9){
				if(field[x+1,y] == 1 || field[x+1,y] == 2 || field[x+1,y] == 4 ||  field[x+1,y] == 6 ||field[x+1,y] == 7 || field[x+1,y] == 8){
					return true;
				}
			}
			return false;
		case Directions.down :
			if(x<1){
				return false;
			}
			if(field[x,y] == 1 || field[x,y] == 2 || field[x,y] == 4|| field[x,y] == 6 ||field[x,y] == 7 ||field[x,y] == 8){
				if(field[x-1,y] == 1 || field[x-1,y] == 3 || field[x-1,y] == 5 || field[x-1,y] == 6 || field[x-1,y] == 7 || field[x-1,y] == 9){
					return true;
				}
				
			}
			return false;
		case Directions.right :
			if(y>3){
				return false;
			}
			// E.g. a type 2 cell with a type 0 on its right links, since 2 opens right and 0 opens
			// left.
			if(field[x,y] == 0 || field[x,y] == 2 || field[x,y] == 3 ||  field[x,y] == 6 ||field[x,y] == 9 || field[x,y] == 8){
				if(field[x,y+1] == 0 || field[x,y+1] == 4 || field[x,y+1] == 5 || field[x,y+1] == 8 || field[x,y+1] == 7 || field[x,y+1] == 9){
					return true;
				}
			}
			return false;
		case Directions.left :
			if(y<1){
				return false;
			}
			if(field[x,y] == 0 || field[x,y] == 4 || field[x,y] == 5 || field[x,y] == 7 || field[x,y] == 8 || field[x,y] == 9){
				if(field[x,y-1] == 0 || field[x,y-1] == 2 || field[x,y-1] == 3 || field[x,y-1] == 6 || field[x,y-1] == 8 || field[x,y-1] == 9){
					return true;
				}
			}
			return false;
		}
		return false;
	}
}
