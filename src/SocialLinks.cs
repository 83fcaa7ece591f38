using UnityEngine;

/// <summary>
/// Shows the enabled social buttons and opens the matching link when a single tap lands on one.
/// </summary>
public class SocialLinks : MonoBehaviour
{
    public GameObject FacebookObj, TwitterObj, YoutubeObj, GooglePlusObj, LinkedINObj, CustomObj;
    Vector2 mTouchStartPos;
    private bool mTouchMoved = false;
    private float mTimeElapsed = 0f;
    private bool mTapped = false;
    private float mTimeElapsedSinceTap = 0f;
   
    private bool ShowFacebook,ShowTwitter,ShowGooglePlus,ShowYoutube,ShowLinkedIn,ShowCustom;
    private string FacebookLink, TwitterLink, GooglePlusLink, YoutubeLink, LinkedInLink, CustomLink, CustomIconLink;

    public void SetSocialLinks(bool showFacebook, string facebookLink, bool showTwitter ,string twitterLink ,bool showGooglePlus,string googlePlusLink ,bool showYoutube ,string youtubeLink ,bool showLinkedIn ,string linkedInLink ,bool showCustom ,string customLink, string custonIconLink)
    {
        ShowFacebook = showFacebook;
        FacebookLink = facebookLink;
        ShowTwitter = showTwitter;
        TwitterLink = twitterLink;
        ShowGooglePlus = showGooglePlus;
        GooglePlusLink = googlePlusLink;
        ShowYoutube = showYoutube;
        YoutubeLink = youtubeLink;
        ShowLinkedIn = showLinkedIn;
        LinkedInLink = linkedInLink;
        ShowCustom = showCustom;
        CustomLink = customLink;
        CustomIconLink = custonIconLink;
        
        Debug.Log("FB:- " + facebookLink + " ,TW:- " + twitterLink + " ,GL:- " + googlePlusLink + " \n In:- " + linkedInLink + " ,YT:-" + youtubeLink + " ,cust:- " + customLink);
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // Visibility is applied every frame, so SetSocialLinks takes effect on the next frame.
        NGUITools.SetActive(FacebookObj, ShowFacebook);
        NGUITools.SetActive(TwitterObj, ShowTwitter);
        NGUITools.SetActive(GooglePlusObj, ShowGooglePlus);
        NGUITools.SetActive(LinkedINObj, ShowLinkedIn);
        NGUITools.SetActive(YoutubeObj,ShowYoutube);
        NGUITools.SetActive(CustomObj, ShowCustom);
        

        if (Input.touchCount > 0)
        {
            // get the first touch
            Touch touch = Input.touches[0];

            // store the starting position of the touch for comparison later
            if (touch.phase == TouchPhase.Began)
            {
                mTouchStartPos = touch.position;
                mTouchMoved = false;
                mTimeElapsed = 0.0f;
            }
            else
            {
                // track the time since the touch began
                mTimeElapsed += Time.deltaTime;
            }
			
            // if the position changes too much then it's a swipe not a tap
            if (touch.phase == TouchPhase.Moved)
            {
                // A finger that moves more than 40 pixels from its start point counts as a swipe,
                // not a tap.
                if (Vector2.Distance(mTouchStartPos, touch.position) > 40f)
                {
                    mTouchMoved = true;
                }
            }
			
            // if the touch ends regardless of if it's a tap or swipe, check tap params
            if ((touch.phase == TouchPhase.Ended) && (!mTouchMoved) && (mTimeElapsed < 1.0))
            {
                // A second tap within 0.5 s cancels the pending one, so double taps open nothing.
                if (mTapped)
                {
                    mTapped = false;
                }
                else
                {
                    
                    mTapped = true;
                    mTimeElapsedSinceTap = 0f;
                }
            }
        }

        // if a tap was made, make sure it counts as the first tap of a
        // "double tap" which was determined above
        if (mTapped)
        {
            // A tap fires only after 0.5 s have passed with no second tap, so links open with that
            // delay.
            if (mTimeElapsedSinceTap >= 0.5f)
            {
                // .5 seconds have passed since the tap so it's no longer valid
                // as the first tap of a double tap and counts as a single tap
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
        RaycastHit hit;
        // Input.mousePosition is used for the ray, and Unity sets it from the touch by default on
        // mobile. Only a collider hit by this ray opens a link.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
         if (hit.collider==FacebookObj.collider)
            {
            Application.OpenURL(FacebookLink);

            }
         else if (hit.collider == YoutubeObj.collider)
            {
                Application.OpenURL(YoutubeLink);
            }
         else if (hit.collider == TwitterObj.collider)
            {
                Application.OpenURL(TwitterLink);
            }
         else if (hit.collider == GooglePlusObj.collider)
            {
                Application.OpenURL(GooglePlusLink);
            }
         else if (hit.collider == LinkedINObj.collider)
            {
                Application.OpenURL(LinkedInLink);
            }
         else if (hit.collider == CustomObj.collider)
            {
                Application.OpenURL(CustomLink);
            }
            
        

    }
   
}
