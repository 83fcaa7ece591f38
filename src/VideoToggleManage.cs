using UnityEngine;

/// <summary>
/// Has no behaviour of its own beyond an unused toggle field.
/// </summary>
public class VideoToggleManage : MonoBehaviour {
    UIToggle uIToggle;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }
}
