/*
 * Lets the player drag this object to spin it. A mouse press whose raycast hits the object's own
 * collider enables rotation, and release disables it. While enabled, each frame turns the object
 * by the mouse movement since the last frame. _cord holds the last mouse position and is shared by
 * the press check and the per-frame rotation.
 */
using UnityEngine;

public class rotateObject : MonoBehaviour {
	private 		bool 		_canRotate;
	private 		Transform 	_cachedTransform;
	private 		Posit		_cord;
	private float 	_speed = 0.4f;
		
	public bool CanRotate {
		get { return _canRotate; }
		private set { _canRotate = value; }
	}
	
	void Start () {
		_cachedTransform = transform;
	}
	
	void Update () {
		
		if (Input.GetMouseButtonDown(0)){
			 _cord.x = Input.mousePosition.x;
			 _cord.y = Input.mousePosition.y;
			
			if (_VerifyTouchMouse()) 	CanRotate = true;
		} 
		if (Input.GetMouseButtonUp(0)){
			CanRotate = false;
		}
		if (CanRotate) 		_rotateObj();
	}
	
	bool _VerifyTouch(Touch touch) {
		Ray ray = Camera.main.ScreenPointToRay(touch.position);
		if (collider == null) gameObject.AddComponent(typeof(BoxCollider));
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo)) {
			if (hitInfo.collider.gameObject == gameObject) return true;
		}	return false;
	}
	//	único diferencia hay que las Touch touch se cambia por mouse position
	bool _VerifyTouchMouse() {
			
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(_cord.x, _cord.y, 0));
		// A BoxCollider is added when none exists, so the raycast has something of this object to
		// hit.
		if (collider == null) gameObject.AddComponent(typeof(BoxCollider));
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo)) {
			if (hitInfo.collider.gameObject == gameObject) return true;
		}	return false;
		
	}
	void _recognizeTouch (Touch touch) {
		
		if (Mathf.Abs(touch.deltaPosition.x) > Mathf.Abs(touch.deltaPosition.y))
			_cachedTransform.Rotate (new Vector3 (0, -touch.deltaPosition.x,0) * _speed);
		
		else 
			_cachedTransform.Rotate (new Vector3 (touch.deltaPosition.y, 0, 0) * _speed);
	}
	
	//	the same as previous, we have got touch parametr from moise
	void _rotateObj () {
		Posit tmp;
		tmp.x = Input.mousePosition.x - _cord.x;
		tmp.y = Input.mousePosition.y - _cord.y; 
		
		if (_cord.x == tmp.x && _cord.y == tmp.y) return;
		
		_cord.x = Input.mousePosition.x;
		_cord.y = Input.mousePosition.y;
				
		// Only the larger axis of the move counts. For example, dx 10 and dy 3 turns -4 degrees
		// about local Y, while a mostly vertical move turns about X by dy times 0.4.
		if (Mathf.Abs(tmp.x) > Mathf.Abs(tmp.y)) 
		_cachedTransform.Rotate (new Vector3 (0, -tmp.x,0) * _speed);	
		else 
		_cachedTransform.Rotate (new Vector3 (tmp.y, 0, 0) * _speed);		
	}
	public struct Posit {
		public float x;
		public float y;
	}
}
