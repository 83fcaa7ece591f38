/*
 * Applies the orientation chosen in the inspector once, at Start, by mapping each enum value to
 * the Unity ScreenOrientation of the same name; Update does nothing.
 */
using UnityEngine;

public class MyScreenOrientation : MonoBehaviour {
	
	public enum UIorientation{
		/// <summary>
		/// The explicit values 0 to 5 are what Unity serializes for this field, so renumbering them
		/// changes the orientation that already-configured objects pick up.
		/// </summary>
		AutoRotation = 0, Landscape = 1, LandscapeLeft = 2, LandscapeRight = 3, Portrait = 4,PortraitUpsideDown = 5
	}
	
	public UIorientation iorientation = UIorientation.Portrait;
	
	void Start() {
		switch(iorientation){
		case UIorientation.AutoRotation:
			Screen.orientation = ScreenOrientation.AutoRotation;
			break;
		case UIorientation.Landscape:
			Screen.orientation = ScreenOrientation.Landscape;
			break;
		case UIorientation.LandscapeLeft:
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			break;
		case UIorientation.LandscapeRight:
			Screen.orientation = ScreenOrientation.LandscapeRight;
			break;
		case UIorientation.Portrait:
			Screen.orientation = ScreenOrientation.Portrait;
			break;
		case UIorientation.PortraitUpsideDown:
			Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			break;
		// This is reached only by a cast value outside 0 to 5, which falls back to Portrait.
		default:
			Screen.orientation = ScreenOrientation.Portrait;
			break;
		}
	}
	
	void Update() {
		
	}
}
