using UnityEngine;

public class SwipeAndZoom : MonoBehaviour {

	/// <summary>
	/// Turn deltas are in degrees and multiplied by pi/2, so a 10-degree twist gives about 15.7.
	/// </summary>
	const float pinchTurnRatio = Mathf.PI / 2;
	const float minTurnAngle = 0;
	
	// A constant factor by which pinches are converted to zooms. This can be tweaked
	// according to your needs.
	const float pinchRatio = 1f;
	
	// Pinch magnitude smaller than this value is ignored. This can be tweaked
	// according to your needs. It's good to have some small threshold value so that
	// pinch vibrations are ignored.
	const float minPinchDistance = 0;
	
	// A constant factor by which panning distances are converted to X-Z plane
	// displacements. This can be tweaked according to your needs.
	const float panRatio = 1f;
	
	// As with pinch magnitude, pan magnitude smaller than this value is ignored.
	// This can be tweaked according to your needs.
	const float minPanDistance = 0;
	
	
	public static float turnAngleDelta;
	public static float turnAngle;
	public static float pinchDistanceDelta;
	public static float pinchDistance;
	
	
	/// <summary>
	/// Static and reset on every call, so the values describe only the current frame; call once per
	/// frame before reading them.
	/// </summary>
	public static void Calculate () {
		
		
		pinchDistance = pinchDistanceDelta = 0f;
		turnAngle = turnAngleDelta = 0f;

		if (Input.touchCount == 2) {
			Touch touch1 = Input.touches[0];
			Touch touch2 = Input.touches[1];
    
			// Requires at least one finger moving; two resting fingers leave every value at zero.
			if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved) {
				
				
				pinchDistance = Vector2.Distance(touch1.position, touch2.position);
				// The previous finger distance, found by subtracting each
				// touch's per-frame movement.
				float prevDistance = Vector2.Distance(touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
				pinchDistanceDelta = pinchDistance - prevDistance;
				
				// Pinch is correct if magnitude is greater than threshold.
				if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
					pinchDistanceDelta *= pinchRatio;
				else
					pinchDistance = pinchDistanceDelta = 0;
				
				
				turnAngle = Angle(touch1.position, touch2.position);
				float prevTurn = Angle(touch1.position-touch1.deltaPosition, touch2.position-touch2.deltaPosition);
				// DeltaAngle keeps the change within -180..180, so crossing the 0/360 seam does
				// not jump by 360.
				turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);
				
				// Turn is correct if magnitude is greater than threshold.
				if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
					turnAngleDelta *= pinchTurnRatio;
				else
					turnAngle = turnAngleDelta = 0;
			}
		}
	}
	
	private static float Angle(Vector2 pos1, Vector2 pos2) {	
		Vector2 from = pos2 - pos1;
		Vector2 to = new Vector2( 1, 0 );
		
		// Vector2.Angle is unsigned (0..180); the cross product sign below extends it to 0..360
		// measured from the +X axis.
		float result = Vector2.Angle( from, to );
		Vector3 cross = Vector3.Cross( from, to );
		
		if (cross.z > 0) {
			result = 360f - result;
		}
	
		return result;
	}

	Vector2 mTouchStartPos;
	bool mTouchMoved = false;
	float mTimeElapsed = 0;
	bool mTapped = false;
	float mTimeElapsedSinceTap = 0.0f;
	
	// Use this for initialization
	void Start () {
	
		cameraTm = Camera.mainCamera.transform;
	}
	
	float singleX =0;
	float singleY =0;
	
	private Transform cameraTm ;
	
	public bool down ;

	public float sensitivityX =15f;
	public float sensitivityY =15f;

	
	void LateUpdate () 
	{
		
	}
	
	void Update () {
	
		if(Input.touchCount == 1)
		{
			Touch touch1 = Input.touches[0];
			
			if (touch1.phase == TouchPhase.Began)
			{
				mTouchStartPos = touch1.position;
				mTouchMoved = false;
				mTimeElapsed = 0;
			
			}
			else
			{
				mTimeElapsed += Time.deltaTime;
			}
			
			
			
			if (touch1.phase == TouchPhase.Moved)
			{
				// Movement under 40 pixels from the touch start counts as a tap, not a drag.
				if( Vector2.Distance(mTouchStartPos, touch1.position) > 40)
				{
					// The offset is measured from where the touch began, not the last frame, so
					// holding a drag keeps the same target.
					singleX = touch1.position.x - mTouchStartPos.x;
					singleY = touch1.position.y - mTouchStartPos.y;
					
					mTouchMoved = true;
				}
			}
			else if (touch1.phase == TouchPhase.Ended)
			{
				singleX = 0f;
				singleY = 0f;
				mTouchMoved = false;
			}
			
			if( mTouchMoved )
			{
				float X = singleX * sensitivityX;
				float Y = singleY * sensitivityY;
				

				// Only the horizontal offset is used, as a pitch angle; the vertical offset is
				// computed but unused.
				Quaternion from = Quaternion.Euler( X, 0, 0f);
				
				// Eases a fraction of the way toward the target each frame rather than snapping.
				transform.rotation = Quaternion.Slerp(transform.rotation, from, Time.deltaTime * 2);
			}
		}
		
		else
		{
			mTouchMoved = false;
		}

	}
}
