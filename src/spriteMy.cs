using UnityEngine;

/// <summary>
/// Sizes and places a GUITexture relative to the screen, scaling a pixel size designed for
/// 3840x2160.
/// </summary>
public class spriteMy : MonoBehaviour {
	
	//размер спрайта в пикселях
	public int	width;
	public int	height;
	
	public bool setOnStart;
	
	public int 		defaultWidth 	= 3840;				//а это все для растягивания
	public int 		defaultHeight 	= 2160;
	public float 	sizeWPercent = 0.5f;
	public float 	sizeHPercent = 0.5f;
	public float 	scale = 1.0f;
	public float	posZ = -10.0f;
	
	void Start () {
		
	}
	/// <summary>
	/// Runs in Awake so the texture is placed before the first frame is drawn.
	/// </summary>
	void Awake () {
		if (setOnStart) 	setPosAndScale();
	}
	public void		setPosAndScale() {
		Vector2 dimensions = reSize();
		
		// Centred sprites are shifted by half their size so the percentages mark their centre;
		// others use them as the bottom-left corner.
		if (gameObject.transform.tag == "spritesCentr" || gameObject.name == "loader") 		//loader - это самая первая иконка компании
			gameObject.guiTexture.pixelInset 
				= new Rect(Screen.width * sizeWPercent - dimensions.x * scale/2.0f,
				           Screen.height * sizeHPercent - dimensions.y * scale/2.0f,
				           dimensions.x * scale, dimensions.y * scale);
		//установка размера и позиции из этих данных
		else gameObject.guiTexture.pixelInset
			= new Rect(Screen.width * sizeWPercent, Screen.height * sizeHPercent, 
			           dimensions.x * scale, dimensions.y * scale);
		
		gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, posZ);
	}
	
	//если писать спайты для камер, находящихся в других позициях
	// то тагом надо будет выделять объекты с центрами из углов
	private	Vector2	reSize () {
		float ratioW = (float)Screen.width / (float)defaultWidth;
		float ratioH = (float)Screen.height / (float)defaultHeight;
		
		// The larger ratio wins. On 1920x1200, ratioW is 0.5 and ratioH about 0.556, so the sprite
		// is scaled by 0.556.
		if (ratioW >= ratioH)
			return new Vector2(ratioW * width, ratioW * height);
		
		return new Vector2(ratioH * width, ratioH * height);
	}
}
