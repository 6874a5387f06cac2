// Helpers for building scenes as a scene file would: objects, components, and the unset public
// fields of the scripts filled with fresh objects or with the scene's one instance of a script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Kit
	{
		/// <summary>A new object, optionally under a parent, tagged, and inactive.</summary>
		public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
		{
			var g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent, false);
			if (tag != null) g.tag = tag;
			if (!active) g.SetActive(false);
			return g;
		}

		/// <summary>A new object holding a component of type T.</summary>
		public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		/// <summary>A new object holding a Text.</summary>
		public static Text Label(string name, Transform parent, string text = "") { Text t = Add<Text>(name, parent); t.text = text; return t; }

		/// <summary>A new button: an Image with a Button that shows it.</summary>
		public static Image Button(string name, Transform parent) { Image i = Add<Image>(name, parent); i.gameObject.AddComponent<Button>().targetGraphic = i; return i; }

		/// <summary>A new box collider of size (w, h, d) at (x, y, z), a trigger or solid.</summary>
		public static GameObject Box(string name, Transform parent, string tag, float x, float y, float z, float w, float h, float d, bool trigger)
		{
			GameObject g = Obj(name, parent, tag).At(x, y, z);
			BoxCollider c = g.AddComponent<BoxCollider>();
			c.size = new Vector3(w, h, d);
			c.isTrigger = trigger;
			return g;
		}

		/// <summary>
		/// The settings box in a menu's settings panel: the music and sound sliders, which call bgm
		/// and sfx when moved, and the close button, under an animated "Settings".
		/// </summary>
		public static void Settings(GameObject panel, out Slider bgmSlider, out Slider sfxSlider, Action bgm, Action sfx)
		{
			Transform box = Obj("Settings", panel.transform).transform;
			box.gameObject.AddComponent<Animator>();
			bgmSlider = Add<Slider>("BGMSlider", box);
			sfxSlider = Add<Slider>("SFXSlider", box);
			bgmSlider.onValueChanged.AddListener(v => bgm());
			sfxSlider.onValueChanged.AddListener(v => sfx());
			Button("CloseSettings", box);
		}

		public static GameObject At(this GameObject g, float x, float y, float z) { g.transform.position = new Vector3(x, y, z); return g; }

		public static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

		/// <summary>An array of n items made by make(i).</summary>
		public static T[] Arr<T>(int n, Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToArray(); }

		/// <summary>Fills every script's unset fields (see Fill), in creation order.</summary>
		public static void FillAll()
		{
			// The engine's own UI behaviours (Button.targetGraphic...) are not scripts: left as they are.
			foreach (MonoBehaviour b in Engine.SceneObjects().SelectMany(g => g.GetComponents<MonoBehaviour>())
				.Where(b => !(b.GetType().Namespace ?? "").StartsWith("UnityEngine")).ToList()) Fill(b);
		}

		/// <summary>
		/// Sets each unset public field of c: a game script gets the scene's one instance of that
		/// type; a GameObject or a component gets a fresh object named after the field; an asset
		/// gets a blank placeholder; an array's empty items are filled the same way.
		/// </summary>
		public static void Fill(MonoBehaviour c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()))
				{
					var a = f.GetValue(c) as Array;
					if (a == null) continue;
					for (int i = 0; i < a.Length; i++)
						if ((a.GetValue(i) as UnityEngine.Object) == null) a.SetValue(Make(t.GetElementType(), f.Name + i), i);
				}
				else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && (f.GetValue(c) as UnityEngine.Object) == null)
				{
					object v = Make(t, f.Name);
					if (v != null) f.SetValue(c, v);
				}
			}
		}

		static object Make(Type t, string name)
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly)
			{
				var found = Engine.SceneObjects().Select(g => g.GetComponent(t)).Where(x => x != null).ToList();
				return found.Count == 1 ? found[0] : null;
			}
			if (t == typeof(GameObject)) return new GameObject(name);
			if (t == typeof(Transform)) return new GameObject(name).transform;
			if (typeof(Component).IsAssignableFrom(t)) return t.IsAbstract ? null : new GameObject(name).AddComponent(t);
			if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null)
				return t == typeof(Texture2D) || t == typeof(Texture) ? new Texture2D(1, 1) { name = name } : null;
			var o = (UnityEngine.Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}
	}
}
