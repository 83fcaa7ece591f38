/*
 * Runs a slide show. InitSlideShowAR creates one child slide object per entry, fetches the first
 * image, hides the rest and prefetches the next. Update advances every SlideDelay seconds once the
 * next slide's image is ready, and NextButtonClick and PreviousButtonClick step with wrap-around.
 * Stepping is ignored while the target is not tracked, which is the state at start until
 * OnTrackingFound runs.
 */
using System.Collections.Generic;
using UnityEngine;
using static AllInOneParser.SlideShowARClass;

public class SlideShowAR : MonoBehaviour {
	public GameObject SpinnerWaitObject;
	public GameObject singleSlide;
	public bool is3D;
	public bool saveToDevice;
	public int currentIndex;
	public int pastIndex;
	public int nextIndex;
	
	public bool clickNext;
	public bool clickPrev;
	
	
	
	
	private List<GameObject> listSlides;
	
	public Vector3 textureScale = new Vector3(1F,1F,1F);
	public Vector3 texturePosition = new Vector3(1F,1F,1F);
	public Quaternion textureRotation = new Quaternion(0F,0F,0F,0F);
	/// <summary>
	/// Seconds between automatic advances.
	/// </summary>
	public int SlideDelay = 1;
	
	private bool firstDownloadStart = true;
	private float showInterval = 0;
	/// <summary>
	/// Starts true, so no step happens until OnTrackingFound.
	/// </summary>
	private bool trackerLost = true;
	
	private slide nextSlide;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		// With SlideDelay 3, a ready next slide at Time.time 10 sets clickNext and schedules the
		// next advance for 13. showInterval starts at 0, so the first ready frame advances at
		// once; while tracking is lost the schedule still moves on, but NextButtonClick does
		// nothing.
		if (listSlides != null)
		{
			nextSlide = listSlides[nextIndex].GetComponent<slide>();
			if (nextSlide.GetIsReady() && listSlides.Count > 1)
			{
				if (Time.time >= showInterval)
				{
					clickNext = true;
					showInterval = Time.time + SlideDelay;
				}
			}
		}
		
		if (clickNext)
		{
			clickNext = false;
			NextButtonClick();
		}
		
		if (clickPrev)
		{
			clickPrev = false;
			PreviousButtonClick();
		}

	}
	
	public void InitSlideShowAR(int slideInterval, bool is3d, bool savetodevice, Vector3 scal, Vector3 pos, Quaternion rot, Slides[] slides)
	{
		SlideDelay = slideInterval;
		textureScale = scal;
		texturePosition = pos;
		textureRotation = rot;
		saveToDevice = savetodevice;
		InitSlidesList(slides);
	}

	public void setTextureProperties()
	{
		transform.localScale = textureScale;
		transform.localPosition = texturePosition;
		transform.localRotation = textureRotation;
	}

	
	private void InitSlidesList(Slides[] slides)
	{
		// With no slides the list stays unset, so nothing indexes an empty list.
		listSlides = slides.Length > 0 ? new List<GameObject>() : null;
		firstDownloadStart = true;
		foreach(Slides slideInfo in slides)
		{
			// Each slide is created at this object's position, parented to it and named by its ID.
			listSlides.Add((GameObject)GameObject.Instantiate(singleSlide,transform.position,Quaternion.identity));
			listSlides[listSlides.Count - 1].transform.rotation = new Quaternion(0,180,0,0);
			listSlides[listSlides.Count - 1].transform.parent = transform;
			listSlides[listSlides.Count - 1].name = slideInfo.getID();
			slide newSlide = listSlides[listSlides.Count - 1].GetComponent<slide>();

			newSlide.InitSingleSlide(slideInfo.getID(), slideInfo.getImageUrl(), saveToDevice, slideInfo.getVersion());
			
			
			// Only the first slide fetches now and stays visible; the rest are hidden and fetch
			// when they are reached or prefetched.
			if (firstDownloadStart)
			{
				currentIndex = 0;
				firstDownloadStart = false;
				newSlide.InitImageFetch();
			}
			else
			{
				CommonMethods.GameObjectVisibillity(listSlides[listSlides.Count - 1], false);
			}
		}
		// Prefetches slide 1, or slide 0 again when there is only one slide.
		GetNextSlideIndex();
	}
	
	public void ShowHideWaitSpinner(bool flag)
	{
		CommonMethods.GameObjectVisibillity(SpinnerWaitObject, flag);
	}
	
	public void NextButtonClick()
	{
		if (listSlides != null && !trackerLost)
		{
			pastIndex = currentIndex;
			currentIndex ++;
			// Wraps past the end: with 3 slides, index 2 moves to 0.
			if (currentIndex > listSlides.Count - 1)
			{
				currentIndex = 0;
			}
			SetSlideVisibility();
			// InitImageFetch does nothing for a slide that is already ready.
			listSlides[currentIndex].GetComponent<slide>().InitImageFetch();
			GetNextSlideIndex();
		}
	}
	
	public void PreviousButtonClick()
	{
		if (listSlides != null && !trackerLost)
		{
			pastIndex = currentIndex;
			currentIndex --;
			// Wraps below zero to the last slide; nextIndex is not recomputed on this path.
			if (currentIndex < 0)
			{
				currentIndex = listSlides.Count - 1;
			}
			SetSlideVisibility();
			listSlides[currentIndex].GetComponent<slide>().InitImageFetch();
		}
	}
	
	public void GetNextSlideIndex()
	{
		if (listSlides != null)
		{
			nextIndex = currentIndex + 1;
			if (nextIndex > listSlides.Count - 1)
			{
				nextIndex = 0;
			}
			if (!listSlides[nextIndex].GetComponent<slide>().GetIsReady())
			{
				listSlides[nextIndex].GetComponent<slide>().InitImageFetch();
			}
		}
	}


	/// <summary>
	/// Hides every slide except the current one and hides the spinner; the current slide's own
	/// visibility is left as it is.
	/// </summary>
	public void OnTrackingFound()
	{
		trackerLost = false;
		if (listSlides != null)
		{
			for (int i=0;i<listSlides.Count;i++)
			{
				if (i != currentIndex)
				{
					CommonMethods.GameObjectVisibillity(listSlides[i], false);
				}
			}
			
		}
		
		ShowHideWaitSpinner(false);
	}
	
	public void OnTrackingLost()
	{
		trackerLost = true;
	}
	
	private void SetSlideVisibility()
	{
		// The new slide is shown before the old one is hidden.
		CommonMethods.GameObjectVisibillity(listSlides[currentIndex], true);
		CommonMethods.GameObjectVisibillity(listSlides[pastIndex], false);
		
	}
	
	private void AutoSlideShow()
	{
		
	}

}
