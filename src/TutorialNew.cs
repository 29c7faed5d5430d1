/*
 * Runs a two-panel tutorial overlay plus a turn-counter hint. In Awake it positions the close
 * button, swaps in localized textures and text based on the system language, then frees the
 * texture array. Start shows the first panel and places the close button on that panel's top-right
 * corner, sized by reSize2. Update advances on each release inside the close button: the first
 * release swaps to the second panel, and the second hides everything and drops the references.
 */
using UnityEngine;

public class TutorialNew : MonoBehaviour
{
	/// <summary>
	/// Grey levels used as guiTexture colors by setSelected.
	/// </summary>
	const float _percentNormal = .5f;
	private const float _percentHighlight = .47f;
	private const float _percentInactive = .20f;
	const float _percentSelected = .3f;

    public GameObject close;
    public GameObject pl1;
    public GameObject pl2;
    public GameObject tut1;
    public GameObject tut2;
    public GameObject textForTurns;
    public GameObject turnsTut;

    public Texture2D[] rusTexts = new Texture2D[16];

    private bool _canTouch=true;
    private bool firstTouch = false;
    private bool _selected = false;
    private bool _touchOnThis = false;

    /// <summary>
    /// Passing true restores the normal half-grey at half alpha and sets _selected to false.
    /// Passing false darkens to 0.3 at full alpha and sets _selected to true.
    /// </summary>
    public void setSelected(bool sel)
    {
        if (sel)
        {
            gameObject.guiTexture.color = new Color(_percentNormal, _percentNormal, _percentNormal, _percentNormal);
            _selected = false;
        }
        else
        {
            gameObject.guiTexture.color = new Color(_percentSelected, _percentSelected, _percentSelected);
            _selected = true;
        }
    }
	// Use this for initialization
	void Start () 
    {
        close.SetActive(true);
        pl1.SetActive(true);
        pl2.SetActive(false);

        Rect panelRect = pl1.guiTexture.pixelInset;
        Rect closeRect = close.guiTexture.pixelInset;
        // A 220-pixel square designed for a 3840x2160 screen. The size is scaled by the larger of
        // the two screen ratios, as reSize2 shows.
        Vector2 vec = reSize2(220, 220, 3840, 2160);
        // The centre of the close button lands on the panel's top-right corner. The offset uses
        // the close button's inset from before this resize.
        close.guiTexture.pixelInset = new Rect(panelRect.x + panelRect.width - 0.5f * closeRect.width, panelRect.y + panelRect.height - 0.5f * closeRect.height, vec.x, vec.y);
	}

    void Awake()
    {
        // Awake runs before Start, so the close button has its position and scale before Start
        // reads its inset.
        close.GetComponent<spriteMy>().setPosAndScale();

        string lang = Application.systemLanguage.ToString();

        // Unlisted languages keep the textures and text assigned in the scene.
        switch (lang)
        {
            case ("Russian"):
                {
                    // Each language takes two consecutive textures: the first goes to tut1 and the
                    // second to tut2.
                    tut1.guiTexture.texture = rusTexts[0];
                    tut2.guiTexture.texture = rusTexts[1];
                    textForTurns.GetComponent<TextMesh>().text = "Следите за счётчиком ходов";
                    break;
                }
            case ("Chinese"):
                {
                    tut1.guiTexture.texture = rusTexts[2];
                    tut2.guiTexture.texture = rusTexts[3];
                    textForTurns.GetComponent<TextMesh>().text = "你要看一出的计数测量器";
                    break;
                }
            case ("German"):
                {
                    tut1.guiTexture.texture = rusTexts[4];
                    tut2.guiTexture.texture = rusTexts[5];
                    textForTurns.GetComponent<TextMesh>().text = "Paßt auf den Zähler der Gänge auf.";
                    break;
                }
            case ("French"):
                {
                    tut1.guiTexture.texture = rusTexts[6];
                    tut2.guiTexture.texture = rusTexts[7];
                    textForTurns.GetComponent<TextMesh>().text = "Suivez le computeur des marches.";
                    break;
                }
            case ("Spanish"):
                {
                    tut1.guiTexture.texture = rusTexts[8];
                    tut2.guiTexture.texture = rusTexts[9];
                    textForTurns.GetComponent<TextMesh>().text = "Sequid el contador de los pasos.";
                    break;
                }
            case ("Italian"):
                {
                    tut1.guiTexture.texture = rusTexts[10];
                    tut2.guiTexture.texture = rusTexts[11];
                    textForTurns.GetComponent<TextMesh>().text = "Seguite il contatore dei passi.";
                    break;
                }
            case ("Japanese"):
                {
                    tut1.guiTexture.texture = rusTexts[12];
                    tut2.guiTexture.texture = rusTexts[13];
                    textForTurns.GetComponent<TextMesh>().text = "事相のカウンター注目してください。";
                    break;
                }
            case ("Korean"):
                {
                    tut1.guiTexture.texture = rusTexts[14];
                    tut2.guiTexture.texture = rusTexts[15];
                    textForTurns.GetComponent<TextMesh>().text = "순번카운터를감시하십시오";
                    break;
                }
        }
        // The array is dropped and unused assets are unloaded, so textures for the other languages
        // can be freed.
        rusTexts = null;
        Resources.UnloadUnusedAssets();
    }
	// Update is called once per frame
	void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // The click only counts on mouse-up inside the close button while it is active. A
            // third release does nothing because the button is hidden by then.
            if (close.guiTexture.GetScreenRect().Contains(Input.mousePosition)&&close.activeSelf)
            {
                if (!firstTouch)
                {
                    pl1.SetActive(false);
                    pl2.SetActive(true);
                    firstTouch = true;
                }
                else
                {
                    close.SetActive(false);
                    pl2.SetActive(false);
                    clearAll();
                }
            }
        }

        // Checked every frame, independent of the panels. Once fewer than three turns remain, the
        // hint stays active.
        if (turns.count < 3)
        {
            turnsTut.SetActive(true);
        }
	}

    void clearAll()
    {
        // Drops the panel references before asking Unity to unload assets that are no longer
        // referenced.
        pl1 = null;
        pl2 = null;
        tut1 = null;
        tut2 = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Scales a design-size box by the larger of the width and height ratios. For example, a
    /// 1920x1200 screen gives ratios 0.5 and about 0.556, so 220 becomes about 122.
    /// </summary>
    static private Vector2 reSize2(int width, int height, int defWidth, int defHeight)
    {
        float ratioW = (float)Screen.width / (float)defWidth;
        float ratioH = (float)Screen.height / (float)defHeight;

        if (ratioW >= ratioH)
        {
            return new Vector2(ratioW * width, ratioW * height);
        }
        else
        {
            return new Vector2(ratioH * width, ratioH * height);
        }
    }
}
