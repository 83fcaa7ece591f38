/*
 * Opens one of four social profile pages with Application.OpenURL when the object receives
 * OnClick, picking the page from the links field.
 */
using UnityEngine;

public class Developer : MonoBehaviour {

    public enum SocialLinks
    {
        GOOGLEPLUS,
        TWITTER,
        FACEBOOK,
        LINKEDIN
    }

    public SocialLinks links;

    /// <summary>
    /// The links field is read on each click, so changing it at runtime takes effect on the next
    /// click.
    /// </summary>
    void OnClick()
    {
        switch (links)
        {
            case SocialLinks.GOOGLEPLUS:
                Application.OpenURL("https://plus.google.com/u/2/+examplecreator/posts");
                break;

            case SocialLinks.TWITTER:
                Application.OpenURL("https://twitter.com/example_creator");
                break;

            case SocialLinks.FACEBOOK:
                Application.OpenURL("https://www.facebook.com/example.creator");
                break;

            case SocialLinks.LINKEDIN:
                Application.OpenURL("http://www.linkedin.com/profile/view?id=100000000&trk=nav_responsive_tab_profile");
                break;

            // A value outside the four named members opens nothing.
            default:
                break;
        }
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
