/*
 * Runs a Unity menu scene drawn with GUITexture objects. Awake seeds PlayerPrefs on first run,
 * then loadSprites scales and centres each screen's background. Along the way loadStars draws
 * stars on the level buttons from their saved records. Awake then pairs six screen containers with
 * companion objects, by index, so that setMenu can show exactly one pair, and it reopens a screen
 * saved under "menu". The star prefab is only a template for loadStars and is destroyed once Awake
 * has made its copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu : MonoBehaviour {
	/// <summary>
	/// Number of screen pairs setMenu walks through, so Levels and LevelsPart must each hold at
	/// least this many entries.
	/// </summary>
	public const int LIST_SIZE = 6;
	
	public GameObject menuContainer;
	public GameObject levelsContainer;
	public GameObject optionContainer;
	public GameObject levels2Container;
	public GameObject levelSnowContainer;
	public GameObject loader;
	public GameObject waitForUpdates;

	public GameObject lvl1Part;
	public GameObject lvl2Part;
	public GameObject lvl3Part;
	public GameObject waitPart;
	public GameObject menuPart;
	
	public GameObject star;
	public GameObject lvl1E;

	/// <summary>
	/// Indices follow the Add order in Awake: 0 menu, 1 levels2, 2 levels, 3 snow, 4
	/// waitForUpdates, 5 options. LevelsPart holds the matching companion object at the same index.
	/// </summary>
	public List<GameObject> Levels = new List<GameObject>();
	public List<GameObject> LevelsPart = new List<GameObject>();
	// Use this for initialization
	private void Awake () {
		// Any value other than 5 counts as a first run, including the default 0 for a missing key.
		if(PlayerPrefs.GetInt("firstTime") != 5){
			_initialiseAtFirst();
		}
		
		// Runs before the lists are filled because it only touches the containers directly. It
		// also calls loadStars, which needs the star template destroyed at the end of Awake.
		loadSprites();
		
		//initaliseaza ceva chestii
		Levels.Add(menuContainer);
		LevelsPart.Add(menuPart);
		Levels.Add(levels2Container);
		LevelsPart.Add(lvl2Part);
		
		Levels.Add(levelsContainer);
		LevelsPart.Add(lvl1Part);
		
		Levels.Add(levelSnowContainer);
		LevelsPart.Add(lvl3Part);
		
		Levels.Add(waitForUpdates);
		LevelsPart.Add(waitPart);
		
		Levels.Add(optionContainer);
		// The options screen has no companion object, so an empty one fills index 5. This keeps
		// both lists the same length for setMenu's loop.
		LevelsPart.Add(new GameObject());
		
		loader.SetActive(false);
		int menu = PlayerPrefs.GetInt("menu");
		switch(menu){
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				// Only indices 0 to 4 are restored, so a saved value of 5 (options) or anything
				// else leaves the screens as loadSprites left them.
				setMenu(menu);
			break;
			default:
			break;
		}
		// Reset so that a later load opens on the default unless something stores a new value
		// first.
		PlayerPrefs.SetInt("menu", 0);
		Destroy(star);
	}
	
	private void _initialiseAtFirst(){
		// Writes the marker that Awake checks, so this seeding runs once per install.
		PlayerPrefs.SetInt("firstTime", 5);
		PlayerPrefs.SetInt("curentLava",1);
		PlayerPrefs.SetInt("curentEarth",1);
		// Each level record is a comma list keyed by the level's number. loadStars reads field
		// index 4 as the star count, so every level starts with no stars.
		PlayerPrefs.SetString("1", "120,80,40,40,0");//pamant
		PlayerPrefs.SetString("2", "180,120,60,60,0");//iarba1
		PlayerPrefs.SetString("3", "240,180,120,120,0");//iarba1
		PlayerPrefs.SetString("4", "180,120,90,90,0");//iarba2
		PlayerPrefs.SetString("5", "150,90,40,40,0");//iarba2
		PlayerPrefs.SetString("6", "210,90,35,35,0");//iarba2
		PlayerPrefs.SetString("7", "100,50,30,30,0");//iarba2
		PlayerPrefs.SetString("8", "210,90,40,40,0");//iarba3
		PlayerPrefs.SetString("9", "120,80,40,40,0");//iarba3
		PlayerPrefs.SetString("10", "210,50,30,30,0");//iarba3
		PlayerPrefs.SetString("11", "210,150,100,100,0");//iarba3
		PlayerPrefs.SetString("12", "240,210,150,150,0");//iarba3
		PlayerPrefs.SetString("13", "300,170,140,140,0");//iarba3
		PlayerPrefs.SetString("14", "360,120,90,90,0");//zapada1
		PlayerPrefs.SetString("15", "300,150,60,60,0");//zapada1
		PlayerPrefs.SetString("16", "480,120,80,80,0");//zapada1
		PlayerPrefs.SetString("17", "300,140,100,100,0");//zapada2
		PlayerPrefs.SetString("18", "420,210,100,100,0");//zapada2
		PlayerPrefs.SetString("19", "360,110,80,80,0");//zapada2
		PlayerPrefs.SetString("20", "150,80,50,50,0");//zapada2
		PlayerPrefs.SetString("21", "120,80,40,40,0");//zapada2
		PlayerPrefs.SetString("22", "120,90,60,60,0");//zapada2
		PlayerPrefs.SetString("23", "210,160,110,110,0");//zapada3
		PlayerPrefs.SetString("24", "360,220,160,160,0");//zapada3
		PlayerPrefs.SetString("25", "240,180,140,140,0");//zapada3
		PlayerPrefs.SetString("26", "510,100,70,70,0");//zapada3
		PlayerPrefs.SetString("27", "300,220,160,160,0");//zapada3
		PlayerPrefs.SetString("28", "470,250,80,80,0");//zapada3
		PlayerPrefs.SetString("29", "480,280,200,200,0");//zapada3
		PlayerPrefs.SetString("30", "640,290,170,170,0");//zapada3
	}
	
	/// <summary>
	/// Deactivates all six pairs, then activates the pair at ind. An ind outside 0 to 5 throws from
	/// the list indexer after everything has already been hidden.
	/// </summary>
	public void setMenu(int ind){
		for(int i = 0; i < LIST_SIZE ; ++i){
			Levels[i].SetActive(false);
			LevelsPart[i].SetActive(false);
		}
		Levels[ind].SetActive(true);
		LevelsPart[ind].SetActive(true);
		// Only indices 1 to 3, the three level containers, are remembered as the previous
		// location.
		if(ind >= 1 && ind <= 3){
			PlayerPrefs.SetInt("previosLocation", ind);
		}
	}
	public void loadStars(){
		// FindGameObjectsWithTag returns active objects only, so each call stars just the buttons
		// in whichever containers are currently active. loadSprites toggles containers to control
		// this.
		GameObject[] levelButtons = GameObject.FindGameObjectsWithTag("levelButton");
		GameObject temp, temp1, temp2;
		Rect buttonRect;
		int starCount = 0;
		foreach(GameObject levelButton in levelButtons){
			// The button's name is the PlayerPrefs key. "qwe" is a default that marks a missing
			// record, which gives zero stars.
			if(PlayerPrefs.GetString(levelButton.name, "qwe").Equals("qwe")) {
				starCount = 0;
			} else {
				// A record with fewer than five fields throws here; a non-numeric fifth field
				// leaves starCount at 0.
				int.TryParse(PlayerPrefs.GetString(levelButton.name).Split(',')[4], out starCount);
			}
			buttonRect = levelButton.guiTexture.pixelInset;
			// Stars fill from the right: 1 star uses the 0.6 slot, 2 add the 0.4 slot, and 3 add
			// the 0.2 slot. Counts outside 1 to 3 draw nothing. For example, a button at x 100 and
			// width 200 puts stars at x 140, 180 and 220.
			switch(starCount){
				case 0:
				break;
				case 3:
					temp = (GameObject)Instantiate(star, Vector3.zero, Quaternion.identity);
					temp.guiTexture.pixelInset = new Rect(buttonRect.x + buttonRect.width * 0.2f, buttonRect.y + buttonRect.height * 0.07f, star.guiTexture.pixelInset.width, star.guiTexture.pixelInset.height);
					temp1 = (GameObject)Instantiate(star, Vector3.zero, Quaternion.identity);
					temp1.guiTexture.pixelInset = new Rect(buttonRect.x + buttonRect.width * 0.4f, buttonRect.y + buttonRect.height * 0.05f, star.guiTexture.pixelInset.width, star.guiTexture.pixelInset.height);
					temp2 = (GameObject)Instantiate(star, Vector3.zero, Quaternion.identity);
					temp2.guiTexture.pixelInset = new Rect(buttonRect.x + buttonRect.width * 0.6f, buttonRect.y + buttonRect.height * 0.07f, temp2.guiTexture.pixelInset.width, star.guiTexture.pixelInset.height);
					// Parenting the clones to the button makes them hide and show with the
					// button's container.
					temp.transform.parent = levelButton.transform;
					temp1.transform.parent = levelButton.transform;
					temp2.transform.parent = levelButton.transform;
				break;
				case 2:
					temp1 = (GameObject)Instantiate(star, Vector3.zero, Quaternion.identity);
					temp1.guiTexture.pixelInset = new Rect(buttonRect.x + buttonRect.width * 0.4f, buttonRect.y + buttonRect.height * 0.05f, star.guiTexture.pixelInset.width, star.guiTexture.pixelInset.height);
					temp2 = (GameObject)Instantiate(star, Vector3.zero, Quaternion.identity);
					temp2.guiTexture.pixelInset = new Rect(buttonRect.x + buttonRect.width * 0.6f, buttonRect.y + buttonRect.height * 0.07f, star.guiTexture.pixelInset.width, star.guiTexture.pixelInset.height);
					temp1.transform.parent = levelButton.transform;
					temp2.transform.parent = levelButton.transform;
				break;
				case 1:
					temp2 = (GameObject)Instantiate(star, Vector3.zero, Quaternion.identity);
					temp2.guiTexture.pixelInset = new Rect(buttonRect.x + buttonRect.width * 0.6f, buttonRect.y + buttonRect.height * 0.07f, star.guiTexture.pixelInset.width, star.guiTexture.pixelInset.height);
					temp2.transform.parent = levelButton.transform;
				break;
				default:
				break;
			}
		}
	}
	
	public void loadSprites(){
		Vector2 xy;
		//meniu
		float offsetX = 0.0f;
			float offsetY = 0.0f;
			// FindChild returns null when no child is named "background", and the next access then
			// throws.
			Transform temp1  = menuContainer.transform.FindChild("background");
			// With equal target and default sizes the result is scaled to cover the screen, e.g.
			// 1600x1080 on a 1920x1080 screen gives ratioW 1.2, ratioH 1.0, so 1920x1296.
			xy = reSize2(1600, 1080, 1600, 1080);
			temp1.gameObject.guiTexture.pixelInset = new Rect(0.0f, 0.0f, xy.x, xy.y);
			if(Screen.width < temp1.gameObject.guiTexture.pixelInset.width){
				// Centres the oversize image by shifting it left by half the overflow. For
				// example, a 1296-high image on a 1080-high screen gets offsetY -108.
				offsetX = -(-Screen.width + temp1.gameObject.guiTexture.pixelInset.width) * 0.5f;
			}
			if(Screen.height < temp1.gameObject.guiTexture.pixelInset.height){
				offsetY = -(-Screen.height + temp1.gameObject.guiTexture.pixelInset.height) * 0.5f;
			}
			temp1.gameObject.guiTexture.pixelInset = new Rect(offsetX, offsetY, xy.x, xy.y);
			// A z of -100 puts the background behind GUI elements with larger z values.
			temp1.gameObject.transform.localPosition = new Vector3(0,0,-100.0f);
		
		//wait for up
			offsetX = 0.0f;
			offsetY = 0.0f;
			temp1  = waitForUpdates.transform.FindChild("background");
			xy = reSize2(1280, 1000, 1280, 1000);
			temp1.gameObject.guiTexture.pixelInset = new Rect(0.0f, 0.0f, xy.x, xy.y);
			if(Screen.width < temp1.gameObject.guiTexture.pixelInset.width){
				offsetX = -(-Screen.width + temp1.gameObject.guiTexture.pixelInset.width) * 0.5f;
			}
			if(Screen.height < temp1.gameObject.guiTexture.pixelInset.height){
				offsetY = -(-Screen.height + temp1.gameObject.guiTexture.pixelInset.height) * 0.5f;
			}
			temp1.gameObject.guiTexture.pixelInset = new Rect(offsetX, offsetY, xy.x, xy.y);
			temp1.gameObject.transform.localPosition = new Vector3(0,0,-100.0f);
		// Hidden right after sizing, so its buttons are not active during the loadStars calls
		// below.
		waitForUpdates.SetActive(false);

		//level1
			offsetX = 0.0f;
			offsetY = 0.0f;
			temp1 = levelsContainer.transform.FindChild("background");
			xy = reSize2(1280, 720, 1280, 720);
			temp1.gameObject.guiTexture.pixelInset = new Rect(0.0f, 0.0f, xy.x, xy.y);
			if(Screen.width < temp1.gameObject.guiTexture.pixelInset.width){
				offsetX = -(-Screen.width + temp1.gameObject.guiTexture.pixelInset.width) * 0.5f;
			}
			if(Screen.height < temp1.gameObject.guiTexture.pixelInset.height){
				offsetY = -(-Screen.height + temp1.gameObject.guiTexture.pixelInset.height) * 0.5f;
			}
			temp1.gameObject.guiTexture.pixelInset = new Rect(offsetX, offsetY, xy.x, xy.y);
			temp1.gameObject.transform.localPosition = new Vector3(0,0,-100.0f);
			spriteMy temp2;
		// Only direct children that carry a spriteMy component get setPosAndScale. Other children
		// are skipped.
		foreach(Transform trans in levelsContainer.transform){
			temp2 = trans.gameObject.GetComponent<spriteMy>();
			if (temp2) {
				temp2.setPosAndScale();
			}
		}
		// Switching off the other two level containers keeps this loadStars pass from starring
		// their buttons too.
		levels2Container.SetActive(false);
		levelSnowContainer.SetActive(false);
		loadStars();
		levelsContainer.SetActive(false);
		// levels2Container is switched on here and turned off again before the next loadStars, so
		// its stars are added only once, inside loadLevels2.
		levels2Container.SetActive(true);
		levelSnowContainer.SetActive(true);
		//moutain
			offsetX = 0.0f;
			offsetY = 0.0f;
			temp1 = levelSnowContainer.transform.FindChild("background");
			xy = reSize2(1280, 720, 1280, 720);
			temp1.gameObject.guiTexture.pixelInset = new Rect(0.0f, 0.0f, xy.x, xy.y);
			if(Screen.width < temp1.gameObject.guiTexture.pixelInset.width){
				offsetX = -(-Screen.width + temp1.gameObject.guiTexture.pixelInset.width) * 0.5f;
			}
			if(Screen.height < temp1.gameObject.guiTexture.pixelInset.height){
				offsetY = -(-Screen.height + temp1.gameObject.guiTexture.pixelInset.height) * 0.5f;
			}
			temp1.gameObject.guiTexture.pixelInset = new Rect(offsetX, offsetY, xy.x, xy.y);
			temp1.gameObject.transform.localPosition = new Vector3(0,0,-100.0f);
		foreach(Transform trans in levelSnowContainer.transform){
			temp2 = trans.gameObject.GetComponent<spriteMy>();
			if (temp2) {
				temp2.setPosAndScale();
			}
		}
		// Now only the snow container's level buttons are active for this pass.
		levels2Container.SetActive(false);
		loadStars();
		levelSnowContainer.SetActive(false);
		levels2Container.SetActive(true);
		loadLevels2();
		// Frees assets that nothing references any longer after the setup above.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Sizes the levels2 background and children the same way as the other level screens, stars its
	/// buttons, then hides it. This relies on the caller having turned off the other level
	/// containers first.
	/// </summary>
	public void loadLevels2(){
		Vector2 xy;
		float offsetX = 0.0f;
		float offsetY = 0.0f;
		Transform temp1 = levels2Container.transform.FindChild("background");
		xy = reSize2(1280, 720, 1280, 720);
		temp1.gameObject.guiTexture.pixelInset = new Rect(0.0f, 0.0f, xy.x, xy.y);
		if(Screen.width < temp1.gameObject.guiTexture.pixelInset.width){
			offsetX = -(-Screen.width + temp1.gameObject.guiTexture.pixelInset.width) * 0.5f;
		}
		if(Screen.height < temp1.gameObject.guiTexture.pixelInset.height){
			offsetY = -(-Screen.height + temp1.gameObject.guiTexture.pixelInset.height) * 0.5f;
		}
		temp1.gameObject.guiTexture.pixelInset = new Rect(offsetX, offsetY, xy.x, xy.y);
		temp1.gameObject.transform.localPosition = new Vector3(0,0,-100.0f);
		spriteMy temp2;
		foreach(Transform trans in levels2Container.transform){
			temp2 = trans.gameObject.GetComponent<spriteMy>();
			if (temp2) {
				temp2.setPosAndScale();
			}
		}
		loadStars();
		levels2Container.SetActive(false);
	}
	
	/// <summary>
	/// Only the background is sized to the 1600x1080 reference. The five "v" children are placed at
	/// fixed fractions of the screen size and scaled from their own texture size.
	/// </summary>
	public void loadOptions() {
		float offsetX = 0.0f;
			float offsetY = 0.0f;
			GameObject container = optionContainer;
			Transform temp1 = container.transform.FindChild("background");
			GameObject temp =temp1.gameObject;
			Vector2 xy = reSize2(1600, 1080, 1600, 1080);
			temp.guiTexture.pixelInset = new Rect(0.0f, 0.0f, xy.x, xy.y);
			if(Screen.width < temp.guiTexture.pixelInset.width){
				offsetX = -(-Screen.width + temp.guiTexture.pixelInset.width) * 0.5f;
			}
			if(Screen.height < temp.guiTexture.pixelInset.height){
				offsetY = -(-Screen.height + temp.guiTexture.pixelInset.height) * 0.5f;
			}
			temp.guiTexture.pixelInset = new Rect(offsetX, offsetY, xy.x, xy.y);
			temp.transform.localPosition = new Vector3(0,0,-100);
			//voules
		//v1
		temp1 = container.transform.FindChild("v20");
		temp = temp1.gameObject;
		// For example, on a 1920x1080 screen reSize gives a factor of 0.5, so a 400x200 texture
		// becomes 200x100, and the 0.35 factor below makes it 70x35.
		xy = reSize(temp.guiTexture.texture.width, temp.guiTexture.texture.height);
		temp.guiTexture.pixelInset = new Rect(Screen.width * 0.38f, Screen.height * 0.35f, xy.x * 0.35f, xy.y * 0.35f);
		// The z values, -20 here and -10 for the last three, set the draw order among these
		// children and against the background at -100.
		temp.transform.position = new Vector3(0,0,-20);
		//v2
		temp1 = container.transform.FindChild("v40");
		temp = temp1.gameObject;
		xy = reSize(temp.guiTexture.texture.width, temp.guiTexture.texture.height);
		temp.guiTexture.pixelInset = new Rect(Screen.width * 0.44f, Screen.height * 0.36f, xy.x * 0.5f, xy.y * 0.5f);
		temp.transform.position = new Vector3(0,0,-20);
		//v3
		temp1 = container.transform.FindChild("v60");
		temp = temp1.gameObject;
		xy = reSize(temp.guiTexture.texture.width, temp.guiTexture.texture.height);
		temp.guiTexture.pixelInset = new Rect(Screen.width * 0.517f, Screen.height * 0.375f, xy.x * 0.7f, xy.y * 0.7f);
		temp.transform.position = new Vector3(0,0,-10);
		//v4
		temp1 = container.transform.FindChild("v80");
		temp = temp1.gameObject;
		xy = reSize(temp.guiTexture.texture.width, temp.guiTexture.texture.height);
		temp.guiTexture.pixelInset = new Rect(Screen.width * 0.62f, Screen.height * 0.387f, xy.x * 0.9f, xy.y * 0.9f);
		temp.transform.position = new Vector3(0,0,-10);
		//v5
		temp1 = container.transform.FindChild("v100");
		temp = temp1.gameObject;
		xy = reSize(temp.guiTexture.texture.width, temp.guiTexture.texture.height);
		temp.guiTexture.pixelInset = new Rect(Screen.width * 0.767f, Screen.height * 0.47f, xy.x * 0.55f, xy.y * 0.55f);
		temp.transform.position = new Vector3(0,0,-10);
	}

	/// <summary>
	/// Scales against a fixed 3840x2160 reference by using the larger of the two screen ratios. For
	/// example, on a 1920x1200 screen the ratios are 0.5 and about 0.556, so 0.556 is used.
	/// </summary>
	private Vector2 reSize(int width, int height) {
		float ratioW = Screen.width / 3840f;
		float ratioH = Screen.height / 2160f;
		if(ratioW >= ratioH) {
			return new Vector2(ratioW * width, ratioW * height);
		} else {
			return new Vector2(ratioH * width, ratioH * height);
		}
	}
	
	/// <summary>
	/// Uses the larger ratio, so an image whose size equals the reference covers the whole screen
	/// and overflows on one axis. Every caller here passes the same size as the reference.
	/// </summary>
	private Vector2 reSize2(int width, int height, int defWidth, int defHeight) {
		float ratioW = (float)Screen.width / (float)defWidth;
		float ratioH = (float)Screen.height / (float)defHeight;
		if(ratioW >= ratioH) {
			return new Vector2(ratioW * width, ratioW * height);
		} else {
			return new Vector2(ratioH * width, ratioH * height);
		}
	}
}
