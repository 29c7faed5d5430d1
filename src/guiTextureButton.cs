/*
 * Gives a GUITexture click behaviour driven by the left mouse button. A press inside the texture
 * marks the touch and tints the button, and a release inside it runs the action chosen by the
 * GameObject's name. Actions cover menu navigation through the camera's menu component, level
 * loading, volume steps, the rate-app answers, the end panel and a Facebook share. Start locks
 * level buttons the player has not reached, and buttons with staySelected toggle a selected look
 * instead of flashing a highlight.
 */
using UnityEngine;

public class guiTextureButton : MonoBehaviour 
{
	public bool staySelected = false;
	private const float _percentNormal = 0.5f;
	private const float _percentHighlight = 0.47f;
	private const float _percentInactive = 0.2f;
	private const float _percentSelected = 0.3f;
	/// <summary>
	/// When _canTouch is false the button ignores both press and release. Start clears it for
	/// locked levels, and the buyEarth action sets it on the first Earth level button.
	/// </summary>
	public bool _canTouch = true;
	private bool _selected = false;
	private bool _touchOnThis = false;
	private menu _mainScript;
	
	/// <summary>
	/// Only the share button initialises the Facebook SDK, and it passes the empty callbacks below.
	/// </summary>
	void Awake () 
	{
		if(this.gameObject.name == "faceBook")
		{
			FB.Init(SetInit, OnHideUnity );
		}
	}
	void SetInit()
	{
	}

	void OnHideUnity(bool isGameShown)
	{
	}
	
	void LoginCallback(FBResult result)
	{
		FbDebug.Log("call login: " + FB.UserId);
		FbDebug.Log("login result: " + result.Text);
	}
	
	/// <summary>
	/// Login callback for the share actions: the feed is posted only if the login left the user
	/// logged in.
	/// </summary>
	void PostCallback(FBResult result)
	{
		if (FB.IsLoggedIn)
		{
			FB.Feed(
				linkCaption: "Train your brain! Download The Gravity!",
				picture: "http://cdn.example/gravity/share.jpg",
				linkName: "Join it!",
				link: "https://www.facebook.com/examplemobilegames"
			);
		}
	}
	
	void Start() 
	{
		_mainScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<menu>();
		// Names that are not numbers parse to 0, so every button passes the level <= 30 check, but
		// only buttons named 2 to 30 can be locked.
		int level;
		int.TryParse(this.gameObject.name,out level);
		if(level <= 30)
		{
			// Unless firstTime is 5, the unlocked level of each of the three groups is reset to 1
			// before the check.
			if(PlayerPrefs.GetInt("firstTime") != 5)
			{
				PlayerPrefs.SetInt("curentLava", 1);
				PlayerPrefs.SetInt("curentEarth", 1);
				PlayerPrefs.SetInt("curentSnow", 1);
			}
			// Levels 2–10 use curentLava, 11–20 use curentEarth and 21–30 use curentSnow. A button
			// locks when its number is past its group's unlocked level; for example, curentEarth
			// 13 locks 14 to 20. Level 1 never locks.
			if(level > 1 && level < 11 && level > PlayerPrefs.GetInt("curentLava") || (level > 10 && level < 21 && level > PlayerPrefs.GetInt("curentEarth", 1)) || (level > 20 && level < 31 && level > PlayerPrefs.GetInt("curentSnow", 1)))
			{
				_canTouch = false;
				gameObject.guiTexture.color = new Color(_percentHighlight, _percentHighlight, _percentHighlight, _percentInactive);
			}
		}
		AudioListener.volume = PlayerPrefs.GetFloat("volume");
		// Once Earth has been bought, the buy button removes itself.
		if(PlayerPrefs.GetInt("EarthLocation", 0) == 1 && this.gameObject.name == "buyEarth")
		{
			Destroy(this.gameObject);
		}
	}
	/// <summary>
	/// The argument is the current state and the method flips it: true shows the normal look and
	/// clears _selected, and false shows the selected look and sets it.
	/// </summary>
	public void setSelected(bool sel)
	{
		if(sel)
		{
			gameObject.guiTexture.color = new Color(_percentNormal, _percentNormal, _percentNormal, _percentNormal);
			_selected = false;
		}
		else
		{
			gameObject.guiTexture.color = new Color(_percentSelected, _percentSelected, _percentSelected, 1f);
			_selected = true;
		}
	}
	
	void Update () 
	{	
		if (Input.GetMouseButtonDown(0))
		{
			if(gameObject.guiTexture.GetScreenRect().Contains(Input.mousePosition) && _canTouch)
			{
				_touchOnThis = true;
				name = gameObject.name;
				if(staySelected)
				{
					if(_selected)
					{
						gameObject.guiTexture.color = new Color(_percentNormal, _percentNormal, _percentNormal, _percentNormal);
						_selected = false;
					}
					else
					{
						gameObject.guiTexture.color = new Color(_percentSelected, _percentSelected, _percentSelected, 1f);
						_selected = true;
					}
				}
				else
				{
					gameObject.guiTexture.color = new Color(_percentHighlight, _percentHighlight, _percentHighlight, _percentHighlight);
				}
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			// Locked buttons never set _touchOnThis, so they stop here.
			if(!_canTouch)
			{
				return;
			}
			// Any release resets a plain button's tint, even when the press was elsewhere.
			if(!staySelected)
			{
				gameObject.guiTexture.color = new Color(_percentNormal, _percentNormal, _percentNormal, _percentNormal);
			}
			int level;
			// An action needs both the press and the release inside this texture.
			if(gameObject.guiTexture.GetScreenRect().Contains(Input.mousePosition) && _touchOnThis)
			{
				switch(this.gameObject.name)
				{
					case "start":
						music.Instance.playFromMenu();
						// start reopens the last location used, or location 1 when none is saved.
						level = PlayerPrefs.GetInt("previosLocation", 1);
						_mainScript.setMenu(level);
						break;
					case "back":
						music.Instance.playLvl();
						_mainScript.setMenu(0);
						break;
					case "options":
						music.Instance.playFromMenu();
						Volume.Instance.SetVolumeButtonsState();
						_mainScript.setMenu(5);
						_mainScript.loadOptions();
						break;
					case "toLava":
						music.Instance.playLvl();
						_mainScript.setMenu(1);
						break;
					case "toEarth":
						music.Instance.playLvl();
						_mainScript.setMenu(2);
						break;
					case "toWait":
						music.Instance.playLvl();
						_mainScript.setMenu(4);
						break;
					case "toSnow":
						music.Instance.playLvl();
						_mainScript.setMenu(3);
						break;
					case "1":
					case "2":
					case "3":
					case "4":
					case "5":
					case "6":
					case "7":
					case "8":
					case "9":
					case "10":
					case "11":
					case "12":
					case "13":
					case "14":
					case "15":
					case "16":
					case "17":
					case "18":
					case "19":
					case "20":
					case "21":
					case "22":
					case "23":
					case "24":
					case "25":
					case "26":
					case "27":
					case "28":
					case "29":
					case "30":
						// Level buttons store their number in Level and load the shared Levels
						// scene, after showing the loader and hiding both menus.
						_mainScript.loader.SetActive(true);
						_mainScript.menuContainer.SetActive(false);
						_mainScript.optionContainer.SetActive(false);
						music.Instance.playLvl();
						int.TryParse(this.gameObject.name, out level);
						PlayerPrefs.SetInt("Level", level);
						Application.LoadLevel("Levels");
						break;
					case "v20":
						// The volume steps receive _selected after the press has toggled it.
						Volume.Instance.set20(_selected);
						break;						
					case "v40":
						Volume.Instance.set40(_selected);
						break;
					case "v60":
						Volume.Instance.set60(_selected);
						break;
					case "v80":
						Volume.Instance.set80(_selected);
						break;
					case "v100":
						Volume.Instance.set100(_selected);
						break;
					case "backButton":
						AdvertisementHandler.ShowAds();
						music.Instance.playGameButtons();
						// Before the menu scene loads, menu is set to the current level's group:
						// 21–30 gives 3, 11–20 gives 2 and anything else gives 1.
						if(PlayerPrefs.GetInt("Level") > 20)
						{
							PlayerPrefs.SetInt("menu",3);
						}
						else if(PlayerPrefs.GetInt("Level") > 10)
						{
							PlayerPrefs.SetInt("menu",2);
						}
						else
						{
							PlayerPrefs.SetInt("menu",1);
						}
						Application.LoadLevel("menu");
						break;
					case "replayButton":
						music.Instance.playGameButtons();
						Application.LoadLevel("Levels");
						break;
					case "exit":
						Application.Quit();
						break;    
					case "yes":
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.thegravity");
						// yes writes 0 and no writes 3 to ShowRateApp, which endGameScript reads
						// to stop the prompt or count down to it. Both then destroy the other
						// button, the prompt and themselves.
						PlayerPrefs.SetInt("ShowRateApp", 0);
						Destroy(this.gameObject.transform.parent.FindChild("no").gameObject); 			
						Destroy(this.gameObject.transform.parent.gameObject);
						Destroy(this.gameObject);						
						break;
					case "no":
						PlayerPrefs.SetInt("ShowRateApp", 3);
						Destroy(this.gameObject.transform.parent.FindChild("yes").gameObject); 			
						Destroy(this.gameObject.transform.parent.gameObject);
						Destroy(this.gameObject); 						
						break;	
					case "returnCube":
						music.Instance.playGameButtons();
						RotateOnSide.lastClone.transform.rotation = RotateOnSide.lastCube.transform.rotation;
						break;		
					case "buySnow":
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.thegravitypaid");
						break;	
					case "buyEarth":
						// Buying Earth saves the unlock, enables the first Earth level button and
						// then shares, logging in first when needed.
						PlayerPrefs.SetInt("EarthLocation", 1);
						_mainScript.lvl1E.guiTexture.color = new Color(_percentNormal, _percentNormal, _percentNormal, _percentNormal);
						_mainScript.lvl1E.GetComponent<guiTextureButton>()._canTouch = true;
						Destroy(this.gameObject);
						if (!FB.IsLoggedIn)
						{
							FB.Login("email,publish_actions", PostCallback);
						}
						else
						{
							FB.Feed(
								linkCaption: "Train your brain! Download The Gravity!",
								picture: "http://cdn.example/gravity/share.jpg",
								linkName: "Join it!",
								link: "https://www.facebook.com/examplemobilegames"
							);
						}
						break;		
					case "showEnd":
						// Marks the game as won and opens the end panel at once.
						RotateOnSide.endOfGame = true;
						endGameScript.win = true;
						endGameScript.showEnd();
						break;	
					case "nextLvl":
						music.Instance.playGameButtons();
						// Level 30 is the last, so nextLvl does nothing there.
						if(PlayerPrefs.GetInt("Level") < 30)
						{
							PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level") + 1);
							Application.LoadLevel("Levels");
						}
						break;
					case "faceBook":
						// A logged-out user logs in with publish permission and PostCallback posts
						// afterwards; a logged-in user posts directly.
						if (!FB.IsLoggedIn)
						{
							FB.Login("email,publish_actions", PostCallback);
						}
						else
						{
							FB.Feed(
								linkCaption: "Train your brain! Download The Gravity!",
								picture: "http://cdn.example/gravity/share.jpg",
								linkName: "Join it!",
								link: "https://www.facebook.com/examplemobilegames"
							);
						}
						break;						
					default:
					break;
				}
			
			}
			else if(_touchOnThis)
			{
				// A press that ends outside undoes the toggle made on the press, since setSelected
				// flips the state it is given.
				if(staySelected)
				{
					setSelected(_selected);
				}
			}
			_touchOnThis = false;
		}
	}
}
