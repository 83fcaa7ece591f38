/*
 * Loads five PNG images from the app's persistent data folder when the object starts, shows three
 * of them on planes, and swaps the main plane's texture when the user taps one of the two side
 * planes. Start launches one download coroutine per file. Each coroutine stores its texture in a
 * field chosen by an index, because the texture parameter is a by-value copy of the reference, and
 * assigning to it does not reach the field. Update turns single touches into taps, and once a tap
 * has had no follow-up for 0.5 s it passes the touch start point to ChangeImage, which raycasts
 * against the side planes.
 */
using UnityEngine;
using System.Collections;

public class BravalinChangeImage : MonoBehaviour {
	
	private Vector2 mTouchStartPos;
	private bool mTouchMoved;
	private float mTimeElapsed;
	
	private bool mTapped;
	private float mTimeElapsedSinceTap;
	
	public GameObject mainImagePlane;
	public GameObject planeImage1;
	public GameObject planeImage2;
	
	
	private Texture2D photoImage1;
	private Texture2D photoImage2;
	private Texture2D photoImage3;
	private Texture2D shadeImage1;
	private Texture2D shadeImage2;
	
	private string persistantPath;
	
	public string shade1Name = "Indigo1Shade1.png";
	public string shade2Name = "Indigo1Shade2.png";
	public string image1Name = "Indigo1Image1.png";
	public string image2Name = "Indigo1Image2.png";
	public string image3Name = "Indigo1Image3.png";
	
	
	void Start() {
		persistantPath = "file://"+Application.persistentDataPath+"/";
		// The index decides which field, and which plane, receives the texture. Indices 4 and 5
		// pass a null plane because those images are only kept for ChangeImage. All five loads run
		// at the same time, so they can finish in any order.
		StartCoroutine(LoadTexturesToGameObject(1, mainImagePlane, photoImage1, image1Name));
		StartCoroutine(LoadTexturesToGameObject(2, planeImage1, shadeImage1, shade1Name));
		StartCoroutine(LoadTexturesToGameObject(3, planeImage2, shadeImage2, shade2Name));
		StartCoroutine(LoadTexturesToGameObject(4, null, photoImage2, image2Name));
		StartCoroutine(LoadTexturesToGameObject(5, null, photoImage3, image3Name));
	}
	
	
	private IEnumerator LoadTexturesToGameObject(int index, GameObject planObject, Texture2D texture2D, string fileName) {    
		WWW imgfile = new WWW(persistantPath + fileName);
		// Yielding the WWW suspends the coroutine until the download has finished or failed.
		yield return imgfile;
		
		if (imgfile.error == null) {
			// The 1024x1024 size is only a starting value, because LoadImageIntoTexture resizes
			// the texture to the decoded image.
			texture2D = new Texture2D(1024, 1024, TextureFormat.RGBA32, false);
			imgfile.LoadImageIntoTexture(texture2D);
			// If the download fails, none of these branches run, so the field stays null;
			// ChangeImage checks for that before swapping.
			if(index==1) {
				planObject.renderer.material.mainTexture = texture2D;
				photoImage1 = texture2D;
			} else if(index==2) {
				planObject.renderer.material.mainTexture = texture2D;
				shadeImage1 = texture2D;	
			}else if(index==3) {
				planObject.renderer.material.mainTexture = texture2D;
				shadeImage2 = texture2D;	
			} else if(index==4) {
				photoImage2 = texture2D;
			} else if(index==5) {
				photoImage3 = texture2D;
			}
		}
	}
	
	/// <summary>
	/// Index 2 fills photoImage2 and index 3 fills photoImage3. Any other index downloads the file
	/// but keeps nothing.
	/// </summary>
	private IEnumerator LoadTextures(int index, Texture2D texture2D, string fileName) {    
		WWW imgfile = new WWW(persistantPath + fileName);
		yield return imgfile;
		
		if (imgfile.error == null) {
			if(index==2) {
				texture2D = new Texture2D(1024, 1024, TextureFormat.RGBA32, false);
				imgfile.LoadImageIntoTexture(texture2D);
				photoImage2 = texture2D;
			} else if(index==3) {
				texture2D = new Texture2D(1024, 1024, TextureFormat.RGBA32, false);
				imgfile.LoadImageIntoTexture(texture2D);
				photoImage3 = texture2D;
			} 
		}
	}
	
	void Update() {
		if(Input.touchCount>0) {
			Touch touch = Input.touches[0];
			// A new touch resets the start point, the moved flag and the elapsed time. Only the
			// first touch is tracked.
			if (touch.phase==TouchPhase.Began) {
				mTouchStartPos = touch.position;
				mTouchMoved = false;
				mTimeElapsed=0;
			} else {
				// The elapsed time builds up frame by frame for as long as the touch lasts.
				mTimeElapsed += Time.deltaTime;
			}
			if (touch.phase == TouchPhase.Moved) {
				// A drag of more than 40 pixels from the start point, for example 50 px, marks the
				// touch as moved, so its end is not counted as a tap.
				if (Vector2.Distance (mTouchStartPos, touch.position)>40f) {
					mTouchMoved = true;
				}
			} else if (touch.phase == TouchPhase.Ended) {
				// A tap must end within 1 second of beginning, without having moved.
				if (mTouchMoved==false && mTimeElapsed<1) {
					// A second tap inside the 0.5 s window clears the pending tap, so a double tap
					// changes nothing.
					if(mTapped) {
						//double tap is true
						mTapped = false;
					} else {
						mTapped = true;
						mTimeElapsedSinceTap = 0;
					}
				}
			}
		}
		
		//for checking the double tap
		if(mTapped) {
			// Once 0.5 s have passed without a second tap (about 30 frames at 60 fps), the tap is
			// acted on at the start position of the latest touch.
			if(mTimeElapsedSinceTap>=0.5f) {
				ChangeImage(mTouchStartPos);
				mTapped = false;
			} else {
				mTimeElapsedSinceTap += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// The Vector2 touch position arrives here implicitly converted to a Vector3 with z = 0.
	/// </summary>
	private void ChangeImage(Vector3 screenPoint) {
		Ray ray = Camera.main.ScreenPointToRay(screenPoint);
		RaycastHit hit;
		hit = new RaycastHit();
		// The ray reaches up to 10000 units. planeImage1 is tested first, so if both colliders are
		// hit, photoImage2 wins. The null checks skip the swap while an image is still loading or
		// has failed to load.
		if(planeImage1.collider.Raycast(ray, out hit, 10000f) && photoImage2!=null) {
			mainImagePlane.renderer.material.mainTexture = photoImage2;
		} else if(planeImage2.collider.Raycast(ray, out hit, 10000f) && photoImage3!=null) {
			mainImagePlane.renderer.material.mainTexture = photoImage3;
		}
	}
}
