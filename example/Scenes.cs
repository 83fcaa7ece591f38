// The scenes, built in code as the engine would load them from the project's scene files: every
// method marked [Scene] builds one. Kit holds the pieces the scenes share.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class SceneAttribute : Attribute
	{
		public readonly string Name;
		public SceneAttribute(string name) { Name = name; }
	}

	public static class Scenes
	{
		static MethodInfo[] Builders() => typeof(Scenes).Assembly.GetTypes()
			.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(m => m.IsDefined(typeof(SceneAttribute))).ToArray();

		public static bool Build(string name)
		{
			MethodInfo builder = Builders().FirstOrDefault(m => m.GetCustomAttribute<SceneAttribute>().Name == name);
			if (builder == null) return false;
			builder.Invoke(null, null);
			return true;
		}
	}

	/// <summary>Small builders for scene objects; art is a blank placeholder named after what it stands for.</summary>
	public static class Kit
	{
		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component
		{
			T c = go.AddComponent<T>();
			setup?.Invoke(c);
			return c;
		}

		public static Texture2D Art(string name) => Texture2D.Blank("art:" + name);

		public static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

		public static UILabel Label(GameObject parent, string name, string text = "", bool active = true) =>
			Obj(name, parent, active).Add<UILabel>(l => l.text = text);

		public static UITexture Picture(GameObject parent, string name, Texture texture = null) =>
			Obj(name, parent).Add<UITexture>(t => t.mainTexture = texture);

		/// <summary>A flat object with a renderer and (by default) a collider, at a position, its scale as size.</summary>
		public static GameObject Plane(string name, GameObject parent, Vector3 position, Vector3 scale, bool collider = true, bool active = true)
		{
			GameObject go = Obj(name, parent, active);
			go.transform.localPosition = position;
			go.transform.localScale = scale;
			go.Add<MeshRenderer>();
			if (collider) go.Add<BoxCollider>();
			return go;
		}

		public static Camera MainCamera() => Obj("Main Camera").Add<Camera>();

		/// <summary>The object kept across scenes since the start, or a new one for a scene started on its own.</summary>
		public static GameObject GlobalVariables()
		{
			GameObject go = GameObject.Find("GlobalVariableGameObject");
			if (go == null)
			{
				go = Obj("GlobalVariableGameObject");
				go.Add<GlobalVariableInterScene>();
			}
			return go;
		}

		/// <summary>The error panel every scene has: GlobalErrorDisplayHelper, header, message and a hide button.</summary>
		public static GlobalErrorDisplayHelper ErrorDisplay(GameObject uiRoot)
		{
			GameObject display = Obj("ErrorDisplay", uiRoot);
			GameObject panel = Obj("Panel", display, false);
			GlobalErrorDisplayHelper helper = display.Add<GlobalErrorDisplayHelper>(h =>
			{
				h.UIComponentGameObject = panel;
				h.headerText = Label(panel, "Header");
				h.displayMsg = Label(panel, "Message");
			});
			Obj("HideButton", panel).Add<GlobalErrorDisplayButtonHandler>(b => b.objectHavingScript = display);
			return helper;
		}
	}
}
