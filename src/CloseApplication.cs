/*
 * Escape opens the optional exit panel, CloseExitPanel hides it again, and CloseApp quits. Both
 * panel actions do nothing when exitPanel is unassigned.
 */
using UnityEngine;

public class CloseApplication : MonoBehaviour {

    public GameObject exitPanel;

    void Start()
    { 
        
    }
	
	public void CloseApp()
    { 
        Application.Quit();
    }

    public void CloseExitPanel()
    { 
        if (exitPanel != null)
        {
            NGUITools.SetActive(exitPanel, false);
        }
    }
	
	void Update () 
    {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (exitPanel != null) 
			{
				NGUITools.SetActive (exitPanel, true);
			}
		}
	}
}
