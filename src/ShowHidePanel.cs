/*
 * Shows or hides panelObject. ToggleObject flips a private flag that starts as hidden and sets the
 * panel to match, while ShowGameObject and HideGameObject set the panel directly and leave that
 * flag unchanged.
 */
using UnityEngine;

public class ShowHidePanel : MonoBehaviour {
	
	public GameObject panelObject;	
	
	private bool isHide = true;

	// Use this for initialization
	void Start () {
		
	}
	
	public void ToggleObject ()
	{
		if(isHide)
		{
			isHide = false;
			NGUITools.SetActive(panelObject,true);
		}
		else
		{
			isHide = true;
			NGUITools.SetActive(panelObject,false);
		}
	}

	public void HideGameObject ()
	{
		if(panelObject!=null)
		{
			NGUITools.SetActive(panelObject,false);
		}
	}

	public void ShowGameObject ()
	{
		if(panelObject!=null)
		{
			NGUITools.SetActive(panelObject,true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
