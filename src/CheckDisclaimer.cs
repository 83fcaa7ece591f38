/*
 * Shows the main menu only if a marker file exists in the persistent data folder; otherwise it
 * shows the disclaimer in landscape. Accepting writes that file and reloads level 0, so the next
 * Start finds it and goes to the menu. Rejecting quits.
 */
using UnityEngine;

public class CheckDisclaimer : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject disclaimer;
    public GameObject exitAlert;
	
	void Start () {
        string path = Application.persistentDataPath + "/Disclaimer";
        if (System.IO.File.Exists(path))
        {
            NGUITools.SetActive(mainMenu, true);
            NGUITools.SetActive(disclaimer, false);
        }
        else 
        {
            Screen.orientation = ScreenOrientation.Landscape;
            NGUITools.SetActive(mainMenu, false);
            NGUITools.SetActive(disclaimer, true);
        }
	}

    public void AcceptDisclaimer()
    { 
       string path = Application.persistentDataPath + "/Disclaimer";
       // The file's text is never read back; Start checks only that the file exists.
       System.IO.File.WriteAllText(path, "Approved");
       Application.LoadLevel(0);
    }

    public void RejectDisclaimer()
    {       
        Application.Quit();
    }
	
	void Update () {

	}
}
