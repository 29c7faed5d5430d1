using UnityEngine;

/// <summary>
/// The options screen's volume buttons v20 to v100. Selecting vN sets the volume to N/100,
/// deselecting it sets one step lower.
/// </summary>
public class Volume : MonoBehaviour {
	public static Volume Instance;

	public guiTextureButton[] buttons = new guiTextureButton[5];

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Buttons up to the saved volume show as selected; setSelected(false) is the selected look.
	/// </summary>
	public void SetVolumeButtonsState () {
		int volume = Mathf.RoundToInt(PlayerPrefs.GetFloat("volume") * 100);
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].setSelected((i + 1) * 20 > volume);
		}
	}

	public void set20 (bool sel) { setVolume(sel ? 0.2f : 0f); }
	public void set40 (bool sel) { setVolume(sel ? 0.4f : 0.2f); }
	public void set60 (bool sel) { setVolume(sel ? 0.6f : 0.4f); }
	public void set80 (bool sel) { setVolume(sel ? 0.8f : 0.6f); }
	public void set100 (bool sel) { setVolume(sel ? 1f : 0.8f); }

	private void setVolume (float volume) {
		AudioListener.volume = volume;
		PlayerPrefs.SetFloat("volume", volume);
		SetVolumeButtonsState();
	}
}
