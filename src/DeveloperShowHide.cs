using UnityEngine;

public class DeveloperShowHide : MonoBehaviour {

    /// <summary>
    /// Assigned in the Inspector; stays null until a panel is set.
    /// </summary>
    public GameObject developerPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
