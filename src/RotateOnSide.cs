/*
 * Turns a cube in 90-degree steps when the player presses on it and drags. Update watches the
 * mouse: a press that raycasts onto this object starts a drag and shows a scaled copy of the cube
 * at spawnLocation, and a drag past 40 pixels picks one of four directions for _rotateCubeOnce.
 * That method tracks Euler angles by hand and sets a from/to pair that Update slerps over one
 * second of timer. It also cycles the side references so faceSide follows the turn. The static
 * _dontMove blocks every cube until the running turn ends, and then cheker.check is called once.
 */
using System;
using UnityEngine;

public class RotateOnSide : MonoBehaviour
{
	/// <summary>
	/// Shared by all cubes, so only one cube at a time owns the shown copy.
	/// </summary>
	public static GameObject lastCube;

	/// <summary>
	/// The shown copy; it is destroyed when another cube makes its own.
	/// </summary>
	public static GameObject lastClone;

	/// <summary>
	/// Local position under the cube's parent where each copy is placed.
	/// </summary>
	public static Vector3 spawnLocation;

	/// <summary>
	/// Counts every turn started by any cube.
	/// </summary>
	public static int number;

	public GameObject faceSide;

	public GameObject allocation;

	public GameObject allocation2;

	/// <summary>
	/// When set, Start2 and Update return at once, so the object never reacts to input.
	/// </summary>
	public bool itsVrotDontRotateIt;

	private Quaternion _fromAngle;

	private Quaternion _toAngle;

	private Vector2 _startPosition;

	private Vector2 _deltaPosition;

	/// <summary>
	/// Kept in steps of 90 and never read back from the transform, so the exact comparisons with 0,
	/// 90, 180, 270 and 360 in _rotateCubeOnce can match.
	/// </summary>
	private float _angleX;

	private float _angleY;

	private float _angleZ;

	/// <summary>
	/// True while this cube owns lastClone.
	/// </summary>
	private bool _haveClone;

	private GameObject _backSide;

	private GameObject _topSide;

	private GameObject _botSide;

	private GameObject _leftSide;

	private GameObject _rightSide;

	private bool _canRotate;

	/// <summary>
	/// Set by a turn and cleared on press and release, so one press turns the cube only once.
	/// </summary>
	private bool _oneTouchDone;

	private Vector2 _cord;

	/// <summary>
	/// Static, so a turn on one cube blocks presses and turns on every cube.
	/// </summary>
	private static bool _dontMove;

	/// <summary>
	/// Seconds into the current turn; _rotateCubeOnce sets it to 0, and any value of 1 or more
	/// means no turn is running.
	/// </summary>
	public float timer = 2;

	bool _turnChecked = true;
	public static bool endOfGame = false;

	public bool CanRotate
	{
		get
		{
			return _canRotate;
		}

		private set
		{
			_canRotate = value;
		}
	}

	/// <summary>
	/// Collects the tagged side children and rounds the starting angles that all later turns build
	/// on.
	/// </summary>
	public void Start2()
	{
		if (itsVrotDontRotateIt)
		{
			return;
		}

		_dontMove = false;
		endOfGame = false;

		Transform children = gameObject.transform;

		foreach (Transform child in children)
		{
			if (child.tag == "faceSide")
			{
				faceSide = child.gameObject;
			}
			else if (child.tag == "backSide")
			{
				_backSide = child.gameObject;
			}
			else if (child.tag == "topSide")
			{
				_topSide = child.gameObject;
			}
			else if (child.tag == "botSide")
			{
				_botSide = child.gameObject;
			}
			else if (child.tag == "rightSide")
			{
				_rightSide = child.gameObject;
			}
			else if (child.tag == "leftSide")
			{
				_leftSide = child.gameObject;
			}
		}

		// Rounding removes float noise, so a stored value of 90 compares equal to 90.
		_angleX = Mathf.Round(transform.eulerAngles.x);
		_angleY = Mathf.Round(transform.eulerAngles.y);
		_angleZ = Mathf.Round(transform.eulerAngles.z);

		_fromAngle = Quaternion.Euler(0, 0, 0);
		_toAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

		// From and to both hold the current pose, so a slerp before the first turn leaves the cube
		// where it is.
		_fromAngle = transform.rotation;
		_turnChecked = true;
	}

	void Update ()
	{
		if(itsVrotDontRotateIt)
			return ;

		// After a turn starts, timer goes from 0 past 1, about 60 frames at 60 fps; Slerp clamps
		// its t, so the last frame lands exactly on _toAngle.
		if (timer <= 1)
		{
			timer += Time.deltaTime;
			transform.rotation = Quaternion.Slerp (_fromAngle, _toAngle, timer);
		}
		if (timer >= 1)
		{
			// _turnChecked is cleared only by a turn, so the lock is released and the check runs once
			// per finished turn.
			if (!_turnChecked)
			{
				_dontMove = false;
				cheker.check();
			}
			_turnChecked = true;
		}

		if (Input.GetMouseButtonDown(0))
		{
			_oneTouchDone = false;
			// Returning here skips the rest of this frame, including release handling.
			if (_dontMove || endOfGame)
			{
				return;
			}
			_cord.x = Input.mousePosition.x;
			_cord.y = Input.mousePosition.y;

			// Only the cube under the pointer starts a drag and shows its copy.
			if (VerifyTouchMouse ())
			{
				CanRotate = true;
				_startPosition = Input.mousePosition;
				_changeClone();
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			_oneTouchDone = false;
			CanRotate = false;
		}

		if (CanRotate && !_dontMove && !_oneTouchDone)
		{
			_recognizeTouch ();
		}
	}

	private bool VerifyTouchMouse ()
	{
		// The hit must be this very object, not a child or another cube.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(_cord.x, _cord.y, 0));

		// Adds a BoxCollider when none exists so the raycast can hit the object.
		if (collider == null)
			gameObject.AddComponent(typeof (BoxCollider));

		RaycastHit hit;

		if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
		{
			return true;
		}

		return false;
	}

	public void showSelectAndClone()
	{
		_changeClone();
	}

	void _changeClone ()
	{
		// A cube that already owns the copy only syncs the copy's rotation, and only when no turn
		// is running.
		if (_haveClone)
		{
			if (timer >= 1)
			{
				lastClone.transform.rotation = gameObject.transform.rotation;
			}

			return;
		}

		// Removes the previous cube's copy and clears its flag so that cube can build a new copy
		// later.
		if (lastCube != null)
		{
			Destroy (lastClone);
			lastCube.GetComponent<RotateOnSide>()._haveClone = false;
		}

		GameObject newObj = (GameObject)Instantiate(gameObject, spawnLocation, gameObject.transform.localRotation);

		// Parenting to the cube's parent first makes the copied local scale match the cube;
		// reparenting to the cube then makes allocation follow it.
		allocation.transform.position = gameObject.transform.position;
		allocation.transform.rotation = gameObject.transform.rotation;
		allocation.transform.parent = gameObject.transform.parent;
		allocation.transform.localScale = gameObject.transform.localScale;
		allocation.transform.parent = gameObject.transform;

		newObj.transform.parent = gameObject.transform.parent;

		newObj.transform.tag = "cloneCube";
		newObj.name = "clone";

		newObj.transform.localPosition = spawnLocation;

		// Copies are 1.5 times size, or 1.8 when cheker.cubesCount is 2.
		newObj.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		allocation2.transform.parent = newObj.transform;
		allocation2.transform.rotation = newObj.transform.rotation;

		allocation2.transform.localPosition = new Vector3(0f, 0f, 0f);
		if (cheker.cubesCount == 2)
			newObj.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
		allocation2.transform.localScale = new Vector3(1f, 1f, 1f);
		// The copy loses this script and gets rotateObject instead, so it no longer reacts to
		// presses as a cube.
		Destroy(newObj.GetComponent<RotateOnSide>());
		newObj.AddComponent<rotateObject>();

		// Children named "ogranka" get a new white Diffuse material.
		foreach (Transform child in newObj.transform)
		{
			if (child.gameObject.name == "ogranka")
			{
				child.gameObject.renderer.material = new Material (Shader.Find ("Diffuse"));
				child.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			}
		}

		_haveClone = true;

		lastCube = gameObject;
		lastClone = newObj;
	}

	void _recognizeTouch ()
	{
		_deltaPosition.x = Input.mousePosition.x - _startPosition.x;
		_deltaPosition.y = Input.mousePosition.y - _startPosition.y;
		if (_cord.x == _deltaPosition.x && _cord.y == _deltaPosition.y)
		{
			return;
		}
		// A drag of (30, -35) waits; (50, -35) goes on.
		if (Mathf.Abs(_deltaPosition.x) < 40 &&
			Mathf.Abs(_deltaPosition.y) < 40)
		{
			return;
		}

		// The next drag is measured from here.
		_startPosition = Input.mousePosition;

		// The larger axis wins: right gives 3, left 4, up 1, down 2. For (50, -35), x wins and is
		// positive, so side 3.
		if (Mathf.Abs(_deltaPosition.x) > Mathf.Abs(_deltaPosition.y))
		{
			if (_deltaPosition.x > 0)
			{
				_rotateCubeOnce (3);
			}
			else
			{
				_rotateCubeOnce (4);
			}
		}
		else
		{
			if (_deltaPosition.y > 0)
			{
				_rotateCubeOnce (1);
			}
			else
			{
				_rotateCubeOnce (2);
			}
		}
	}

	/// <summary>
	/// Destroys the objects tagged "newFlow" whose names refer to this cube.
	/// </summary>
	void _deleteFlows ()
	{
		GameObject[] newFlows = GameObject.FindGameObjectsWithTag("newFlow");

		if (cheker.cubesCount == 16 || cheker.cubesCount == 12)
		{
			// With 16 or 12 cubes the cube's name from its fifth character on is matched against
			// the first two comma-separated fields of each flow name.
			string number = gameObject.name.Substring(4);

			foreach (GameObject newFlow in newFlows)
			{
				string[] names = newFlow.name.Split(',');

				if (names.Length > 0)
				{
					if (names[0] == number || names[1] == number)
					{
						Destroy(newFlow);
					}
				}
			}

			return;
		}

		// Otherwise the last character of the cube's name is matched against the first two
		// characters of each flow name.
		char number2 = gameObject.name[gameObject.name.Length - 1];

		if (newFlows.Length > 0)
		{
			for (short i = 0; i < newFlows.Length; i++)
			{
				if (newFlows[i].name[0] == number2 || newFlows[i].name[1] == number2)
				{
					Destroy(newFlows[i]);
				}
			}
		}
	}

	void _rotateCubeOnce (short side)
	{
		// Ignored while a turn runs or the lock is held.
		if (timer < 1 || _dontMove)
		{
			return;
		}

		music.Instance.playRotate ();

		_oneTouchDone = true;
		turns.stepWasDone();
		_deleteFlows ();

		// Sets the lock and clears _turnChecked; Update releases the lock and calls cheker.check
		// once timer reaches 1.
		_dontMove = true;
		_turnChecked = false;

		timer = 0;

		number++;

		if (side == 1)
		{
			_fromAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			if (_angleY == 90 || _angleY == 270)
			{
				if (_angleX != 90 && _angleX != 270)
				{
					if ((_angleX == 180 && _angleY == 270) || (_angleX == 0 && _angleY == 90)
						|| (_angleX == 360 && _angleY == 90))
					{
						_angleZ += 90;
					}
					else
					{
						_angleZ -= 90;
					}
				}
				else if (_angleY == 270 && _angleX == 270)
				{
					_angleX -= 90;
					_angleY -= 90;
					_angleZ += 90;
				}
				else if (_angleY == 90 && _angleX == 90)
				{
					_angleX -= 90;
					_angleY += 90;
					_angleZ += 90;
				}
				else if (_angleX == 90 && _angleY == 270)
				{
					_angleX += 90;
					_angleY += 90;
					_angleZ += 90;
				}
				else if (_angleY != _angleX)
				{
					_angleX -= 90;
					_angleY += 90;
					_angleZ -= 90;
				}
			}
			else if ((_angleY == 180 && _angleZ == 180) || (_angleY == 180 && _angleZ == 270) || (_angleY == 180 && _angleZ == 90)	||
				(_angleY == 180 && _angleZ == 0) || (_angleY == 180 && _angleZ == 360))
			{
				_angleX -= 90;
			}
			else
			{
				// From (0, 0, 0) side 1 takes this branch and gives (90, 0, 0).
				_angleX += 90;
			}

			// Wraps into 0 to 360, keeping 360 itself, which is why tests check both 0 and 360.
			if (_angleZ > 360) _angleZ = _angleZ - 360;
			if (_angleY > 360) _angleY = _angleY - 360;
			if (_angleX > 360) _angleX = _angleX - 360;
			if (_angleY < 0) _angleY = _angleY + 360;
			if (_angleZ < 0) _angleZ = _angleZ + 360;
			if (_angleX < 0) _angleX = _angleX + 360;

			_toAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			// Turning up: face takes bottom, bottom takes back, back takes top, top takes face.
			GameObject buf = faceSide;
			faceSide = _botSide;
			_botSide = _backSide;
			_backSide = _topSide;
			_topSide = buf;
		}
		else if (side == 2)
		{
			_fromAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			if ((_angleY == 90 || _angleY == 270) && _angleX != 90 && _angleX != 270)
			{
				if ((_angleX == 180 && _angleY == 270) || (_angleX == 0 && _angleY == 90) || (_angleX == 360 && _angleY == 90))
				{
					_angleZ -= 90;
				}
				else
				{
					_angleZ += 90;
				}
			}
			else if (_angleY == 270 && _angleX == 270)
			{
				_angleZ += 90;
				_angleY -= 90;
				_angleX += 90;
			}
			else if (_angleY == 90 && _angleX == 90)
			{
				_angleZ -= 90;
				_angleY -= 90;
				_angleX -= 90;
			}
			else if (_angleX == 270 && _angleY == 90)
			{
				_angleX += 90;
				_angleY += 90;
				_angleZ -= 90;
			}
			else if (_angleX == 90 && _angleY == 270)
			{
				_angleX += 90;
				_angleY -= 90;
				_angleZ -= 90;
			}
			else if ((_angleY == 180 && _angleZ == 180) || (_angleY == 180 && _angleZ == 270) || (_angleY == 180 && _angleZ == 90)	||
				(_angleY == 180 && _angleZ == 0) || (_angleY == 180 && _angleZ == 360))
			{
				_angleX += 90;
			}
			else
			{
				_angleX -= 90;
			}

			if (_angleZ > 360) _angleZ = _angleZ - 360;
			if (_angleY > 360) _angleY = _angleY - 360;
			if (_angleX > 360) _angleX = _angleX - 360;
			if (_angleY < 0) _angleY = _angleY + 360;
			if (_angleZ < 0) _angleZ = _angleZ + 360;
			if (_angleX < 0) _angleX = _angleX + 360;

			_toAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			// Turning down cycles the sides the other way from side 1.
			GameObject buf = faceSide;
			faceSide = _topSide;
			_topSide = _backSide;
			_backSide = _botSide;
			_botSide = buf;
		}
		else if (side == 3)
		{
			_fromAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			if (_angleX == 90 || _angleX == 270)
			{
				if (_angleX == 270)
				{
					// At X of 270 a right drag lowers Z; setting 0 to 360 first keeps the result
					// at 270 rather than -90.
					if (_angleZ == 0) _angleZ = 360;
					_angleZ -= 90;
				}
				else
				{
					if (_angleZ == 360) _angleZ = 0;
					_angleZ += 90;
				}
			}
			else
			{
				// From (0, 0, 0) Y becomes 360 and then 270.
				if (_angleY == 0) _angleY = 360;
				_angleY -= 90;
			}

			_toAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			GameObject buf = faceSide;
			faceSide = _leftSide;
			_leftSide = _backSide;
			_backSide = _rightSide;
			_rightSide = buf;
		}
		else if (side == 4)
		{
			_fromAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			if (_angleX == 90 || _angleX == 270)
			{
				if (_angleX == 90)
				{
					if (_angleZ == 0) _angleZ = 360;
					_angleZ -= 90;
				}
				else
				{
					if (_angleZ == 360) _angleZ = 0;
					_angleZ += 90;
				}
			}
			else
			{
				// From (0, 360, 0) Y resets to 0 and then becomes 90, staying inside 0 to 360.
				if (_angleY == 360) _angleY = 0;
				_angleY += 90;
			}

			_toAngle = Quaternion.Euler(_angleX, _angleY, _angleZ);

			GameObject buf = faceSide;
			faceSide = _rightSide;
			_rightSide = _backSide;
			_backSide = _leftSide;
			_leftSide = buf;
		}
	}
}
