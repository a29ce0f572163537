using UnityEngine;

/// <summary>
/// Steers the truck through CarController.steer. With the "steering" pref 0, a drag that starts on
/// the steering wheel turns it by the pointer's change of angle round its centre, up to 270 degrees
/// either way, and it springs back to 0 on release; steer is the wheel angle over the divider,
/// held within maxSteer. With any other pref the tilt steers.
/// </summary>
public class Rotation : MonoBehaviour
{
	public GameObject steeringWheel;
	public Camera hcamera;
	public float wheelAngle;
	CarController carController;
	bool isDragging;
	float lastAngle;

	void Start ()
	{
		carController = GetComponent<CarController> ();
	}

	void Update ()
	{
		if (PlayerPrefs.GetInt ("steering") != 0)
		{
			carController.steer = Input.acceleration.x * 20;
			return;
		}
		// Touch 0 when a finger is down, else mouse button 0.
		bool isTouch = Input.touchCount > 0;
		Vector3 pointer = isTouch ? (Vector3)Input.GetTouch (0).position : Input.mousePosition;
		bool pressed = isTouch ? Input.GetTouch (0).phase == TouchPhase.Began : Input.GetMouseButtonDown (0);
		bool held = isTouch ? Input.GetTouch (0).phase != TouchPhase.Ended : Input.GetMouseButton (0);
		RaycastHit hit;
		if (pressed && Physics.Raycast (hcamera.ScreenPointToRay (pointer), out hit) && hit.collider.gameObject == steeringWheel)
		{
			isDragging = true;
			lastAngle = PointerAngle (pointer);
		}
		if (isDragging && held)
		{
			float angle = PointerAngle (pointer);
			// Screen angles grow anticlockwise, so a clockwise drag gives a positive, rightward turn.
			wheelAngle = Mathf.Clamp (wheelAngle - Mathf.DeltaAngle (lastAngle, angle), -270f, 270f);
			lastAngle = angle;
		}
		else
		{
			isDragging = false;
			wheelAngle = 0;
		}
		steeringWheel.transform.localRotation = Quaternion.Euler (0, 0, -wheelAngle);
		carController.steer = Mathf.Clamp (wheelAngle / carController.divider, -carController.maxSteer, carController.maxSteer);
	}

	float PointerAngle (Vector3 pointer)
	{
		Vector3 centre = hcamera.WorldToScreenPoint (steeringWheel.transform.position);
		return Mathf.Atan2 (pointer.y - centre.y, pointer.x - centre.x) * Mathf.Rad2Deg;
	}
}
