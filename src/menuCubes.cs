using UnityEngine;

/// <summary>
/// The level screen's own graphics: its buttons and the background of each world, indexed by
/// cheker.color (0 earth, 1 lava, 2 snow).
/// </summary>
public class menuCubes : MonoBehaviour {
	public GameObject[] backgrounds = new GameObject[3];

	public void placeGraphics () {
		foreach (Transform child in transform) {
			spriteMy sprite = child.GetComponent<spriteMy>();
			if (sprite)
				sprite.setPosAndScale();
		}
		for (int i = 0; i < backgrounds.Length; i++) {
			backgrounds[i].SetActive(i == cheker.color);
		}
	}
}
