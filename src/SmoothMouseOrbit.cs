/*
 * Orbits this transform around target at a set distance, driven by mouse drag, the scroll wheel
 * and keypad plus or minus. Update turns input into a target yaw, pitch and distance, and eases
 * both the angles and the target position with SmoothDamp. It then clamps the eased pitch and
 * places the camera distance units behind the eased target along that rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Mouse Orbit")]
public class SmoothMouseOrbit : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;

	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	public float minDistance = 3.0f;
	public float maxDistance = 20.0f;

	public float zoomSpeed = 1.0f;
	public float smoothTime = 0.3f;

	private float x = 0.0f;
	private float y = 0.0f;

	Vector3 posSmooth = Vector3.zero;
	Vector3 posVelocity = Vector3.zero;

	private float xSmooth = 0.0f;
	private float ySmooth = 0.0f;

	private float xVelocity = 0.0f;
	private float yVelocity = 0.0f;

	Transform trans;

	void Start ()
	{
		trans = GetComponent<Transform>();

		Vector3 angles = trans.eulerAngles;
		x = angles.y;
		y = angles.x;

		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}

	void Update () 
	{ 
		if( target )
		{
			// Distance moves by zoomSpeed each frame only while it is inside the limits, so it can
			// end one step past them: 19.5 with a max of 20 and a speed of 1 becomes 20.5.
			if ( Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey( KeyCode.KeypadPlus ))  // zoom in
			{
				if( distance > minDistance )  
					distance -= zoomSpeed;
			}
			else if ( Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey( KeyCode.KeypadMinus ))  // zoom out
			{
				if( distance < maxDistance )  
					distance += zoomSpeed;
			}

			if (Input.GetMouseButton(1) || Input.GetMouseButton(0))
			{
				// Dragging over a UI element does not rotate the view.
				if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
				{
					x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
					y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				}
			}

			// smooth angles
			xSmooth = Mathf.SmoothDamp( xSmooth, x, ref xVelocity, smoothTime );
			ySmooth = Mathf.SmoothDamp ( ySmooth, y, ref yVelocity, smoothTime );

			// calculate rotation
			ySmooth = ClampAngle(ySmooth, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

			// calculate position
			posSmooth = Vector3.SmoothDamp(posSmooth, target.position, ref posVelocity, smoothTime);
			
			trans.rotation = rotation;
			trans.position = rotation * new Vector3(0.0f, 0.0f, -distance) + posSmooth;
		}
	}

	/// <summary>
	/// Wraps the angle by 360 at most once before clamping: -370 becomes -10, which lies within the
	/// default range of -20 to 80.
	/// </summary>
	static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
