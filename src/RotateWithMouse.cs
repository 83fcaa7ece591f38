using UnityEngine;

public class RotateWithMouse : MonoBehaviour {
	public bool down ;
	private Transform cameraTm ;
	
	public float sensitivityX =15f;
	public float sensitivityY =15f;
	
	void Start ()
	{
	
		// Cached once, so drags keep rotating about the axes of whichever camera was main at
		// start.
		cameraTm = Camera.mainCamera.transform;
	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			down = true;
		}

		else if(Input.GetMouseButtonUp(0))
		{
			down = false;
		}

		// Rotation axes come from the camera, not the object, so a drag turns the model the same
		// way on screen whatever its current orientation.
		if(down == true)
		{
			float X = Input.GetAxis("Mouse X") * sensitivityX;
			float Y = Input.GetAxis("Mouse Y") * sensitivityY;
			// Axis values are in degrees per frame scaled by sensitivity; RotateAroundLocal takes
			// radians, hence Deg2Rad, and a local axis, hence the camera's axes turned into the
			// model's own frame.
			transform.RotateAroundLocal(Quaternion.Inverse(transform.rotation) * cameraTm.up,-1f * Mathf.Deg2Rad * X);
			transform.RotateAroundLocal(Quaternion.Inverse(transform.rotation) * cameraTm.right,1f * Mathf.Deg2Rad * Y);
		}
	}
}
