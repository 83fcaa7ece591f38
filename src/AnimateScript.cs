/*
 * Fades panelToFade's alpha to zero over two seconds when the object starts.
 */
using UnityEngine;
public class AnimateScript : MonoBehaviour
{
	public GameObject panelToFade;

	private void Start()
	{
		TweenAlpha.Begin(this.panelToFade, 2f, 0f);
	}

	private void Update()
	{
	}
}
