// Stand-in for the NGUI user-interface kit: labels, textures, grids, toggles, the alpha tween and the
// NGUITools helpers, as plain components of the engine stand-in. Nothing is drawn; the host prints them.
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	[SerializeField] string mText = "";
	public string text { get => mText; set => mText = value ?? ""; }
}

public class UITexture : MonoBehaviour
{
	[SerializeField] Texture mTexture;
	Material mMaterial;
	public Texture mainTexture { get => mTexture ?? mMaterial?.mainTexture; set => mTexture = value; }
	public Material material => mMaterial ??= new Material();
}

/// <summary>Places its active children one under the other, cellHeight apart, in name order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name, System.StringComparer.Ordinal))
			child.localPosition = new Vector3(0, -cellHeight * i++, 0);
	}
}

/// <summary>A check box: a click flips the value and calls functionName on eventReceiver, as wired in the inspector.</summary>
public class UIToggle : MonoBehaviour
{
	public bool value;
	public GameObject eventReceiver;
	public string functionName;

	void OnClick()
	{
		value = !value;
		if (eventReceiver && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName);
	}
}

/// <summary>Fades the widget's alpha to a value over a duration.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float alpha = 1f;
	float from, to, duration, startTime;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = tween.alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.startTime = Time.time;
		tween.enabled = true;
		if (duration <= 0f) tween.alpha = alpha;
		return tween;
	}

	void Update()
	{
		float t = duration <= 0f ? 1f : Mathf.Clamp((Time.time - startTime) / duration, 0f, 1f);
		alpha = from + (to - from) * t;
		if (t >= 1f) enabled = false;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go) go.SetActive(state);
	}

	/// <summary>Instantiates the prefab under the parent, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		Transform t = go.transform;
		t.SetParentLocal(parent.transform);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}
}
