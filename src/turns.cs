using UnityEngine;

/// <summary>
/// Turn counter and clock of a level, on the level screen's TimeAndLevel display.
/// </summary>
public class turns : MonoBehaviour {
	public static int count;
	public static float passedTime;
	public static bool continueTime;

	public GameObject turnsText;
	public GameObject timeText;

	public static void stepWasDone() {
		count--;
	}

	void Start () {
		passedTime = 0;
		continueTime = true;
	}

	void Update () {
		if (continueTime)
			passedTime += Time.deltaTime;
		turnsText.GetComponent<TextMesh>().text = count.ToString();
		timeText.GetComponent<TextMesh>().text = string.Format("{0:00}:{1:00}", (int)(passedTime / 60), (int)(passedTime % 60));
	}
}
