/*
 * Steps a UITexture's material through a fixed texture array in a loop, in either direction. The
 * index starts at 0, yet nothing is shown until the first call, so the first NextImage shows the
 * second image.
 */
using UnityEngine;

public class SlideShowHelper : MonoBehaviour {

public Texture2D[] ImageArray;
public Texture2D defaultImage;

public UITexture TargetObjectTexture;

int indexCurrentImage =0;


	void Start () 
	{
	
	}

	public void NextImage()
	{
		indexCurrentImage = indexCurrentImage + 1;
		
		// Wrap example: with 3 images, index 2 + 1 = 3 > 2 resets to 0; in PreviousImage, 0 - 1 =
		// -1 wraps to 2.
		if(ImageArray!=null && indexCurrentImage > ImageArray.Length -1)
		{
			indexCurrentImage = 0;
		}
		
		// With a null or empty array, the default image is shown if one is set; otherwise the
		// texture is left as it was.
		if(ImageArray!=null && ImageArray.Length>0)
		{
			TargetObjectTexture.material.mainTexture = ImageArray[indexCurrentImage];
		}
		else
			if(defaultImage!= null)
			{
				TargetObjectTexture.material.mainTexture = defaultImage;
			}
	}

	public void PreviousImage()
	{
		indexCurrentImage = indexCurrentImage -1;
		
		if(ImageArray!=null && indexCurrentImage <0)
		{
			indexCurrentImage = ImageArray.Length - 1;
		}
		if(ImageArray!=null && ImageArray.Length>0)
		{
			TargetObjectTexture.material.mainTexture = ImageArray[indexCurrentImage];
		}
		else
			if(defaultImage!= null)
			{
				TargetObjectTexture.material.mainTexture = defaultImage;
			}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
