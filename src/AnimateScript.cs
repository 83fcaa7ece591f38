using UnityEngine;
public class AnimateScript : MonoBehaviour
{
	public GameObject panelToFade;

	public AnimateScript()
	{
	}

	private void Start()
	{
		TweenAlpha.Begin(this.panelToFade, 2f, 0f);
	}

	private void Update()
	{
	}
}
