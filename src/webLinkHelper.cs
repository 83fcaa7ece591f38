/*
 * Opens webLink when a single tap hits Obj's collider, once setWebLink has supplied both. Update
 * follows the first touch: a touch that ends within one second and never moved more than 40 pixels
 * from its start counts as a tap. A second such tap within 0.5 s cancels the first. If no second
 * tap comes, buttonclicked casts a ray from the pointer position and opens the link only if the
 * first collider hit is Obj's.
 */
using UnityEngine;

public class webLinkHelper : MonoBehaviour {
	
	/// <summary>
	/// Tap-detection state, kept across frames.
	/// </summary>
	Vector2 mTouchStartPos;
	bool mTouchMoved = false;
	float mTimeElapsed = 0;
	bool mTapped = false;
	float mTimeElapsedSinceTap = 0.0f;
	
	private bool linkReady = false;
	
	public GameObject Obj = null;
	public string webLink;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(linkReady)
		{
			if(Input.touchCount >0)
			{
				Touch touch = Input.touches[0];
				
				if (touch.phase == TouchPhase.Began)
				{
					mTouchStartPos = touch.position;
					mTouchMoved = false;
					mTimeElapsed = 0;
					
				}
				else
				{
					mTimeElapsed += Time.deltaTime;
				}
				
				
				
				if (touch.phase == TouchPhase.Moved)
				{
					if( Vector2.Distance(mTouchStartPos, touch.position) > 40)
					{
						mTouchMoved = true;
					}
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					// A touch that moved or was held 1 s or longer is not a tap.
					if( !mTouchMoved && mTimeElapsed < 1)
					{
						if(mTapped)
						{
							mTapped = false;
						}
						else
						{
							mTapped = true;
							mTimeElapsedSinceTap = 0.0f;
						}
					}
					
				}
			}
			
			if( mTapped )
			{
				if( mTimeElapsedSinceTap >= 0.5f)// tapped and not tapped a second time in some time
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
	}
	
	void buttonclicked()
	{
		RaycastHit hit; 
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition); 
		if (Physics.Raycast (ray, out hit) && hit.collider == Obj.collider ) 
		{
			Application.OpenURL(webLink);
		}
	}
	
	/// <summary>
	/// A null object or empty link turns tapping off but leaves the earlier Obj and webLink in
	/// place.
	/// </summary>
	public void setWebLink(GameObject clickGameObject , string link)
	{
		if(clickGameObject != null  && !string.IsNullOrEmpty(link))
		{
				Obj = clickGameObject;
				webLink= link;
				linkReady =true;
		}
		else
		{
			linkReady =false;
		}
	}

}
