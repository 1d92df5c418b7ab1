/*
 * Orbits the camera around a point above the origin. Dragging with the left mouse button changes
 * the Euler rotation relative to its value when the drag began, and the scroll wheel changes the
 * orbit distance. After each change, sync places the camera _Radius away along the rotated back
 * axis and aims it at height _TargetHeight.
 */
using UnityEngine;

public class CAMViewer : MonoBehaviour {
	
	private bool _dragging;
	private Vector3 _posPressed	= Vector3.zero;
	private Vector3 _rotPressed	= Vector3.zero;
	
	public float	_Radius = 12.0f;
	public Vector3	_Rot = new Vector3(40, 0, 0);
	public Vector3	_RotFactors = new Vector3(0.2f, 0.15f, 0.0f);
	public float	_TargetHeight = 1.0f;
	
	// Use this for initialization
	void Awake()
	{
		sync(_Rot);
	}
	
	void sync(Vector3 rot)
	{
		// The camera starts on the negative z axis and the rotation swings it around the origin;
		// with _Rot (40,0,0) and radius 12 it ends near (0, 7.7, -9.2), above and behind.
		Vector3 tpos = new Vector3(0, 0, -_Radius);
		Quaternion quat = Quaternion.Euler(_Rot);
		tpos = quat * tpos;
		transform.position = tpos;
		transform.LookAt(Vector3.zero + new Vector3(0, _TargetHeight, 0));
	}
	// Update is called once per frame
	void Update () {
		
		if (_dragging && !Input.GetMouseButton(0))
		{
			_dragging = false;
		}
		
		if (_dragging)
		{
			Vector3 post = Input.mousePosition - _posPressed;
			// Vertical movement changes pitch and horizontal movement changes yaw; moving 100
			// pixels up lowers pitch by 20 degrees with the default factor 0.2.
			_Rot = _rotPressed + new Vector3(-post.y*_RotFactors.x, post.x*_RotFactors.y, 0);
			// The clamp keeps the camera above the target and short of straight overhead.
			_Rot.x = Mathf.Clamp(_Rot.x, 2, 85);
			sync(_Rot);
		}
		
		// This runs after the drag block, so the press frame only records the anchor and rotation
		// starts on the next frame.
		if (!_dragging && Input.GetMouseButton(0))
		{
			_dragging = true;			
			_posPressed = Input.mousePosition;
			_rotPressed = _Rot;
		}
		
		if (Input.GetAxis("Mouse ScrollWheel") < 0) 
		{
			_Radius += 0.5f;
			// Each wheel frame moves 0.5, kept within 1.5 to 15.
			_Radius = Mathf.Min(_Radius, 15);
			sync(_Rot);
		}
		
		if (Input.GetAxis("Mouse ScrollWheel") > 0) 
		{
			_Radius -= 0.5f;
			_Radius = Mathf.Max(_Radius, 1.5f);
			sync(_Rot);
		}

	}

}
