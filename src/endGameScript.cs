/*
 * Runs the end-of-level panel. A static call to showEnd lays out the panel and its children at
 * zero alpha. Update then waits out a short delay, fades everything in and finally turns the
 * children into buttons. Start must run first, because it stores the instance in the static obj
 * and fills the static winLose textures that showEnd reads. During the delay, the first frame of a
 * win saves a best time. During the fade, the star count is worked out from the time limits in the
 * level's PlayerPrefs save, stored if higher, and shown by destroying the stars not earned.
 */
using UnityEngine;

public class endGameScript : MonoBehaviour 
{
	public GameObject recordTime;

	public Texture2D[] textures = new Texture2D[9];
	public Texture2D[] records = new Texture2D[8];
	public GameObject[] stars = new GameObject[3];
	public GameObject record;
	
	/// <summary>
	/// _tm is the delay in seconds before the fade starts; Start sets it to 1.2 and a loss cuts it
	/// to 0.3. _alpha is the fade level, which starts at 0.2 and ends the fade once it reaches 0.5.
	/// </summary>
	private float _tm = 0.9f;
	private float _alpha = 0.2f;
	private float _alphaStar = 0.2f;
	/// <summary>
	/// end is set by showEnd and cleared by Update when the fade is done; while it is true, Update
	/// runs the delay and the fade.
	/// </summary>
	private static bool end = false;	
	public static bool start = false;
	public static bool win;
	/// <summary>
	/// winLose holds textures for the static showEnd: slot 0 is the loss panel and slots 3 to 5 are
	/// the Russian rate-app images. Start fills them, and slots 1 and 2 stay null.
	/// </summary>
	private static Texture2D[] winLose = new Texture2D[6];
	/// <summary>
	/// first makes the best-time check run once per panel; it is static, so Start resets it for
	/// each scene.
	/// </summary>
	public static bool first = false;
	private static GameObject obj;

	/// <summary>
	/// guiTextureButton's showEnd case sets win to true before calling this. It reads obj, so the
	/// panel's Start must already have run.
	/// </summary>
	public static void showEnd()
	{
		music.Instance.GetComponent<AudioSource>().clip = null;
		if(!win)
		{
			music.Instance.playLose();
			// A loss swaps the panel texture and shortens the delay to 0.3 seconds, so the fade
			// starts sooner.
			obj.guiTexture.texture = winLose[0];
			obj.GetComponent<endGameScript>()._tm = 0.3f;
		}
		else
		{
			music.Instance.playWin();
		}
		turns.continueTime = false;
		obj.GetComponent<spriteMy>().setPosAndScale();
		// Everything is laid out at alpha 0 and stays invisible until Update starts the fade at
		// 0.2.
		obj.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
		Vector2 position;
		Rect panel = obj.guiTexture.pixelInset;
		foreach (Transform child in obj.transform)
		{
			// Next level is hidden on a loss and after levels 10 and 20, the last levels of the
			// 1–10 and 11–20 groups that guiTextureButton unlocks separately.
			if(child.gameObject.name == "nextLvl" && (!win || PlayerPrefs.GetInt("Level") == 20 || PlayerPrefs.GetInt("Level") == 10))
			{
				child.gameObject.SetActive(false);
				continue;
			}
			// On a loss the record badge and the share button are destroyed, so the fade loop that
			// starts later no longer finds them.
			if((child.gameObject.name == "record" || child.gameObject.name == "faceBook") && !win)
			{
				Destroy(child.gameObject);
				continue;
			}
			child.gameObject.GetComponent<spriteMy>().setPosAndScale();
			child.gameObject.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
			// Sizes come from reSize2 on a 3840x2160 layout, and positions are relative to the
			// panel's pixel inset. The three side buttons are centred on the panel's right edge
			// and shifted by 0.3, 0 and -0.3 of the panel height. The stars sit at 15.3%, 40.3%
			// and 65.7% of its width.
			switch(child.gameObject.name)
			{
				case "backButton":
					AdvertisementHandler.EnableAds();
					position = reSize2(220, 220, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x + panel.width - position.x*0.5f,
														   Screen.height*0.5f - position.y*0.5f  + panel.height * 0.3f,
														   position.x, position.y);
				break;
				case "nextLvl":
					position = reSize2(220, 220, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x + panel.width - position.x*0.5f,
														   Screen.height*0.5f - position.y*0.5f - panel.height * 0.3f,
														   position.x, position.y);
				break;
				case "replayButton":
					position = reSize2(220, 220, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x + panel.width - position.x*0.5f,
														   Screen.height*0.5f - position.y*0.5f  - panel.height * 0f,
														   position.x, position.y);
				break;
				case "faceBook":
					position = reSize2(91, 91, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(Screen.width*0.5f - position.x*0.5f - panel.width * 0.45f,
														   Screen.height*0.5f - position.y*0.5f  + panel.height * 0.37f,
														   position.x*2, position.y*2);
				break;
				case "star2":
					position = reSize2(171, 162, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x + panel.width * 0.403f,
														   panel.y + panel.height*0.126f,
														   position.x*2.3f, position.y*2.3f);
				break;
				case "star1":
					position = reSize2(171, 162, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x + panel.width * 0.153f,
														   panel.y + panel.height * 0.126f,
														   position.x*2.3f, position.y*2.3f);
				break;
				case "star3":
					position = reSize2(171, 162, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x + panel.width * 0.657f,
														   panel.y + panel.height * 0.126f,
														   position.x*2.3f, position.y*2.3f);
				break;
				case "record":
					// The badge is set 60% of its own width past the panel's left edge and 15% of
					// its height under the panel's y.
					position = reSize2(324, 269, 3840, 2160);
					child.gameObject.guiTexture.pixelInset = new Rect(panel.x - position.x*2.3f * 0.6f,
														   panel.y - position.y*2.3f * 0.15f,
														   position.x*2.3f, position.y*2.3f);
				break;
			}
		}
		
		// The prompt appears only on wins past level 4 while ShowRateApp is 1. guiTextureButton
		// writes 0 on yes, which matches neither branch, so the prompt stops for good; on no it
		// writes 3, and the else branch counts that down once per end screen. Example: after no,
		// the next two end screens take it from 3 to 1, and the following win past level 4 shows
		// the prompt again.
		if((PlayerPrefs.GetInt("Level") > 4) && (PlayerPrefs.GetInt("ShowRateApp", 1) == 1) && win)
		{
			GameObject rateAppPrefab = (GameObject)Resources.Load("rateApp");
			GameObject rateApp = (GameObject)Instantiate(rateAppPrefab, Vector3.zero, Quaternion.identity);
			rateApp.name = "rateApp";
			rateApp.transform.parent = obj.transform;
			position = reSize2(602, 81, 3840, 2160);
			rateApp.GetComponent<spriteMy>().setPosAndScale();
			// The prompt sits above the panel's top edge, and its two children are placed to its
			// right, one after the other.
			rateApp.guiTexture.pixelInset = new Rect(panel.x,
											 		panel.y + panel.height  + position.y,
											 		position.x*2.5f, position.y*2.5f);
			rateApp.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
			GameObject button = rateApp.transform.GetChild(0).gameObject;
			position = reSize2(93, 91, 3840, 2160);
			button.GetComponent<spriteMy>().setPosAndScale();
			button.guiTexture.pixelInset = new Rect(panel.x + rateApp.guiTexture.pixelInset.width + position.x * 0.3f,
											 		rateApp.guiTexture.pixelInset.y,
											 		position.x*2.5f, position.y*2.5f);
			button.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
			// The Russian images exist only when Start ran with a Russian system language; other
			// languages keep the prefab's textures.
			if(Application.systemLanguage.ToString().CompareTo("Russian") == 0)
			{
				rateApp.guiTexture.texture = winLose[3];
				button.guiTexture.texture = winLose[4];
			}
			button = rateApp.transform.GetChild(1).gameObject;
			position = reSize2(93, 91, 3840, 2160);
			button.GetComponent<spriteMy>().setPosAndScale();
			button.guiTexture.pixelInset = new Rect(panel.x + rateApp.guiTexture.pixelInset.width + position.x * 2.5f * 1.2f,
											 		rateApp.guiTexture.pixelInset.y,
											 		position.x*2.5f, position.y*2.5f);
			button.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
			if(Application.systemLanguage.ToString().CompareTo("Russian") == 0)
			{
				button.guiTexture.texture = winLose[5];
			}
			
		}
		else if(PlayerPrefs.GetInt("ShowRateApp", 1) > 1)
		{
			PlayerPrefs.SetInt("ShowRateApp", PlayerPrefs.GetInt("ShowRateApp", 1) - 1);
		}
		// Setting end hands control to Update's delay and fade.
		end = true;
	}
	
	void Start()
	{
		winLose[0] = textures[0];
		_tm = 1.2f;
		first = false;
		_alpha = 0.2f;
		obj = gameObject;
		string lang = Application.systemLanguage.ToString();
		if(lang.CompareTo("Russian") == 0)
		{
			winLose[3] = textures[6];
			winLose[4] = textures[7];
			winLose[5] = textures[8];
		}
		// The record badge gets a translated texture for eight languages; any other language keeps
		// the texture already on it.
		switch(lang)
		{
		case "Russian":
			record.guiTexture.texture = records[0];
			break;
		case "Chinese":
			record.guiTexture.texture = records[1];
			break;
		case "German":
			record.guiTexture.texture = records[2];
			break;		
		case "French":
			record.guiTexture.texture = records[3];
			break;
		case "Spanish":
			record.guiTexture.texture = records[4];
			break;
		case "Italian":
			record.guiTexture.texture = records[5];
			break;
		case "Japanese":
			record.guiTexture.texture = records[6];
			break;
		case "Korean":
			record.guiTexture.texture = records[7];
			break;
		}
		// The array references are dropped before UnloadUnusedAssets, so this script keeps only
		// the textures copied into winLose or put on the badge.
		records = null;
		textures = null;
		Resources.UnloadUnusedAssets();
	}

	void Update () 
	{
		// Nothing runs until showEnd sets end. Then there are three stages: the delay while _tm
		// counts down, the fade once _tm is below 0, and the finish once _alpha reaches 0.5.
		if(end)
		{
			// Children become buttons only here, after the fade; faceBook is skipped.
			if(_alpha >= 0.5f)
			{
				end = false;
				foreach (Transform child in gameObject.transform)
				{
					if(child.gameObject.name != "faceBook")
					{
						child.gameObject.AddComponent<guiTextureButton>();
					}
				}
			}
			// _alpha rises by deltaTime/6 per frame, so going from 0.2 to 0.5 takes about 1.8
			// seconds.
			if(_tm < 0 && _alpha < 0.5f)
			{
				int level = PlayerPrefs.GetInt("Level");
				// The save is "t1,t2,t3,bestTime,stars". t1 > t2 > t3 are second limits and a
				// smaller time earns more stars. For example "180,120,60,..." with 90 seconds
				// gives 2 stars. A level with no save, such as a random one, reads the default limits.
				string [] temp = PlayerPrefs.GetString(level.ToString(), "180,120,60,0,0").Split(',');
				int [] recordC = new int[5];
				
				int.TryParse(temp[0],out recordC[0]);
				int.TryParse(temp[1],out recordC[1]);
				int.TryParse(temp[2],out recordC[2]);
				int.TryParse(temp[3],out recordC[3]);
				int.TryParse(temp[4],out recordC[4]);
				// level is reused here to hold the star count, 0 to 3. Stars are removed from the
				// highest index down, so the earned ones remain.
				if(win)
				{
					if(turns.passedTime < recordC[2])
					{
						level = 3;
					}
					else if(turns.passedTime < recordC[1])
					{
						Destroy(stars[2]);
						level = 2;

					}
					else if(turns.passedTime < recordC[0])
					{
						level = 1;
						Destroy(stars[2]);
						Destroy(stars[1]);
					}
					else
					{
						level = 0;
						Destroy(stars[0]);
						Destroy(stars[2]);
						Destroy(stars[1]);
					}
					// Only a better star count is written. The key is read from PlayerPrefs again
					// because level now holds the stars. Example: the save "180,120,60,75,1" with
					// 3 stars becomes "180,120,60,75,3".
					if(level > recordC[4])
					{
						string save = temp[0] + "," + temp[1] + "," + temp[2] + "," + temp[3] + "," + level ;
						PlayerPrefs.SetString(PlayerPrefs.GetInt("Level").ToString(), save);
					}
				}
				else
				{
					Destroy(stars[0]);
					Destroy(stars[2]);
					Destroy(stars[1]);
				}
				
				// rateApp's children are set separately because this loop visits only direct
				// children.
				foreach (Transform child in gameObject.transform)
				{
					child.gameObject.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
					if(child.gameObject.name == "rateApp")
					{
						child.GetChild(0).gameObject.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
						child.GetChild(1).gameObject.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
					}
				}
				gameObject.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
				_alpha += Time.deltaTime/6;
			}
			else
			{
				// During the delay, the first frame of a win checks for a new best time.
				_tm -= Time.deltaTime;
				if(!first && win)
				{
					first = true;
					int level = PlayerPrefs.GetInt("Level");
					int bestTime;
					// Index 3 of the save is the best time in whole seconds.
					int.TryParse(PlayerPrefs.GetString(level.ToString(), "180,120,60," + int.MaxValue).Split(',')[3], out bestTime);
					// A level with no save yet reads the largest time, so its first win is a record.
					if(bestTime > (int)(turns.passedTime))
					{
						// "qwe" is only a fallback that marks a level with no save; such a level
						// is given the default limits and no stars.
						if(!PlayerPrefs.GetString(level.ToString(), "qwe").Equals("qwe"))
						{
							string[] temp = PlayerPrefs.GetString(level.ToString()).Split(',');
							// The stars already earned are kept; the later star check raises them
							// to what this time earns.
							string save = temp[0] + "," + temp[1] + "," + temp[2] + "," + ((int)turns.passedTime).ToString() + "," + temp[4] ;
							PlayerPrefs.SetString(PlayerPrefs.GetInt("Level").ToString(), save);
						}
						else
						{
							string save = "180,120,60," + ((int)turns.passedTime).ToString() + ",0" ;
							PlayerPrefs.SetString(PlayerPrefs.GetInt("Level").ToString(), save);
						}
						// Example: 75.4 seconds shows "Best time 01:15". A time under one second
						// shows as 00:01 rather than 00:00.
						int min = (int)(turns.passedTime/60);
						int sec = (int)(turns.passedTime%60);
						if(min == 0 && sec == 0)
						{
							sec = 1;
						}
						recordTime.GetComponent<TextMesh>().text = string.Format("Best time {0:00}:{1:00}",min, sec);
					}
					else
					{
						Destroy(record);
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Scales a size drawn for a defWidth x defHeight screen by the larger of the two screen
	/// ratios, which keeps its aspect. Example: on 1920x1200, relX is 0.5 and relY about 0.556, so
	/// 220x220 becomes about 122x122.
	/// </summary>
	private static Vector2 reSize2(int width, int height, int defWidth, int defHeight)
	{
		float relX = (float)Screen.width/(float)defWidth;
		float relY = (float)Screen.height/(float)defHeight;
		
		if(relX >= relY)
		{
			return new Vector2(relX*width, relX * height);
		}
		return new Vector2(relY*width, relY*height);
	}
}
