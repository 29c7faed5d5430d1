/*
 * Spins its object every frame about a local axis at delta degrees per second; direc 1 to 4 picks
 * the forward, back, left or right axis, and 0 falls back to forward or back by direction1.
 */
using UnityEngine;

public class RotateVrot : MonoBehaviour
{
	public int direc;
	public int delta = 6;
	public bool direction1 = true;

	void Start()
	{
		// An object named "vrot" spins at 230 degrees per second instead of 6.
		if (gameObject.name == "vrot")
			delta = 230;
	}
	// Update is called once per frame
	void Update ()
	{
		if (direc != 0)
		{
			switch (direc)
			{
			case 1: gameObject.transform.Rotate(Vector3.forward, Time.deltaTime * delta, Space.Self);
				break;
			case 2: gameObject.transform.Rotate(Vector3.back, Time.deltaTime * delta, Space.Self);
				break;
			case 3: gameObject.transform.Rotate(Vector3.left, Time.deltaTime * delta, Space.Self);
				break;
			case 4: gameObject.transform.Rotate(Vector3.right, Time.deltaTime * delta, Space.Self);
				break;
			// A direc value outside 1 to 4 leaves the object still.
			default:
				break;
			}
		}
		else
		{
			if (direction1)
				gameObject.transform.Rotate(Vector3.forward, Time.deltaTime * delta, Space.Self);
			else
				gameObject.transform.Rotate(Vector3.back, Time.deltaTime * delta, Space.Self);
		}
	}
}
