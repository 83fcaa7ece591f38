using UnityEngine;

/// <summary>
/// Separate tap target that forwards a single tap on its own collider to the AudioAR on another
/// object.
/// </summary>
public class AudioPlayClick : MonoBehaviour {
	public GameObject AudioARScriptObject;
	private AudioAR audioAR;
	private Vector2 mTouchStartPos;
	private bool mTouchMoved;
	private float mTimeElapsed;
	private bool mTapped; //we will keep track of when the first tap happens
	private float mTimeElapsedSinceTap; //how long has it been since the first tap?
	
	// Use this for initialization
	void Start () 
	{
		// AudioARScriptObject must carry an AudioAR; a missing one leaves audioAR null and taps are
		// ignored.
		audioAR = AudioARScriptObject.GetComponent<AudioAR>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (Input.touchCount > 0)
		{
			Touch mTouch = Input.touches[0];
			
			if(mTouch.phase == TouchPhase.Began)
			{
				mTouchStartPos = mTouch.position;
				mTouchMoved = false;
				mTimeElapsed = 0;
			}
			else
			{
				mTimeElapsed += Time.deltaTime;
			}
			
			if(mTouch.phase == TouchPhase.Moved)
			{
				if(Vector2.Distance(mTouchStartPos,mTouch.position) > 40) 
				{
					//movement threshold exceeded
					//don't count it as a tap
					mTouchMoved = true;
				}
			}
			else if (mTouch.phase == TouchPhase.Ended && !mTouchMoved && mTimeElapsed < 1)
			{
				//no movement, so check if it's a tap
				
				if (mTapped) 
				{
					//double tap detected, reset
					mTapped = false;
				} 
				else 
				{
					//tap detected (this will only get hit when we reach the next frame because we need to make sure it's not a double tap)
					mTapped = true;
					mTimeElapsedSinceTap = 0; 
				}
			}
		}
		
		if (mTapped) 
		{
			if(mTimeElapsedSinceTap >= 0.5F) //if 0.5 seconds have elapsed since last tap and we haven't detected a second tap then call singletap
			{
				buttonclicked();
				//reset 
				mTapped = false;
			}
			else
			{
				//keep track of time since tap
				mTimeElapsedSinceTap += Time.deltaTime;
			}
		}
		
		
	}
	
	
	void buttonclicked()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			 
		if (Physics.Raycast(ray, out hit))
		{
			if (hit.collider == (transform.collider) && audioAR != null)
			{
				audioAR.PlayARAudio();
			}
		}
	}
}
