/*
 * Turns a single tap on this object's collider into a next or previous command for the SlideShowAR
 * on ObjectHavingScript, with clickedName choosing which. A tap must end within 1 s, move no more
 * than 40 pixels, and have no second tap follow within 0.5 s.
 */
using UnityEngine;

public class SlideNextPrevClick : MonoBehaviour {
	public GameObject ObjectHavingScript;
	public ClickName clickedName;
	private Vector2 mTouchStartPos;
	private bool mTouchMoved;
	private float mTimeElapsed;
	private bool mTapped; 
	private float mTimeElapsedSinceTap; 
	private SlideShowAR showAR;
	/// <summary>
	/// None makes a tap do nothing.
	/// </summary>
	public enum ClickName
	{
		None,
		NEXT,
		PREVIOUS
	}
	// Use this for initialization
	void Start ()
	{
		showAR = ObjectHavingScript.GetComponent<SlideShowAR>();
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
					mTouchMoved = true;
				}
			}
			else if (mTouch.phase == TouchPhase.Ended && !mTouchMoved && mTimeElapsed < 1)
			{
				// A second tap inside the 0.5 s window cancels the pending one, so a double tap
				// triggers nothing.
				if (mTapped) 
				{
					mTapped = false;
				} 
				else 
				{
					mTapped = true;
					mTimeElapsedSinceTap = 0; 
				}
			}
		}
		
		if (mTapped) 
		{
			if(mTimeElapsedSinceTap >= 0.5F) //this is to avoid multi touch on single touch
			{
				buttonclicked();
				mTapped = false;
			}
			else
			{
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
			// showAR is null when ObjectHavingScript has no SlideShowAR, and taps are then
			// ignored.
			if (hit.collider == (transform.collider) && showAR != null)
			{
				switch(clickedName)
				{
				case ClickName.NEXT:
					showAR.NextButtonClick();
					break;
				case ClickName.PREVIOUS:
					showAR.PreviousButtonClick();
					break;
				default:
					break;
				}
			}
		}
	}
}
