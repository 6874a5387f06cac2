// Unity's part of the run: a fresh engine, the scene loader, and the player's commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	public static class Game
	{
		/// <summary>
		/// Every tap and every swipe starts at this point. A swipe moves up to 300 pixels from it,
		/// so a left swipe ends at (340, 360).
		/// </summary>
		static readonly Vector2 centre = new Vector2(640, 360);

		/// <summary>A fresh engine with the example's scenes; loads the first scene and runs one frame.</summary>
		public static void Start(string scene)
		{
			// The loader and the build list are set only after the reset. The scene then loads at
			// once, and one frame runs before the first command is read.
			Engine.Reset();
			SceneManager.loader = Scenes.Build;
			SceneManager.buildScenes = Scenes.Names.ToList();
			SceneManager.LoadNow(scene);
			Engine.Frame();
		}

		/// <summary>Runs one command (see README).</summary>
		public static void Run(string line)
		{
			// The split keeps at most three pieces: the command, its first argument, and the rest
			// unsplit. For example, "click Shop.Buy 2" gives "click", "Shop.Buy" and "2". A blank
			// line yields no pieces and is ignored.
			string[] a = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return;
			// A missing argument (an index error) or a bad number is printed as an error. The
			// inner exception is shown where there is one, and the next command still runs.
			try { Do(a); }
			catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
		}

		static void Do(string[] a)
		{
			// Most commands act and then run one frame. wait, swipe and tap advance frames
			// themselves. show and prefs run none.
			switch (a[0])
			{
				// The invariant culture makes "0.5" parse the same under every system locale.
				case "wait": Engine.Wait(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
				// The name must match a KeyCode member exactly, because Enum.Parse here is
				// case-sensitive.
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Engine.Frame(); break;
				case "click": Click(a[1], a.Length > 2 ? a[2] : null); Engine.Frame(); break;
				case "slider": MoveSlider(a[1], float.Parse(a[2], CultureInfo.InvariantCulture)); Engine.Frame(); break;
				case "swipe": Swipe(a[1]); break;
				// A still tap: the finger lifts where it landed, with no move between.
				case "tap": Touch(TouchPhase.Began, centre); Touch(TouchPhase.Ended, centre); break;
				case "event": SendEvent(a[1], a[2]); Engine.Frame(); break;
				case "show": Console.Write(Show()); break;
				case "prefs": foreach (string p in PlayerPrefs.Dump()) Console.WriteLine(p); break;
				default: Console.WriteLine("Error: unknown command " + a[0]); break;
			}
		}

		/// <summary>
		/// Each touch phase is set and then gets a frame of its own, so scripts see the began,
		/// moved and ended phases on separate frames.
		/// </summary>
		static void Touch(TouchPhase phase, Vector2 at) { Input.SetTouch(phase, at); Engine.Frame(); }

		/// <summary>A one-finger drag of 300 pixels over a few frames.</summary>
		public static void Swipe(string dir)
		{
			// Any word other than left, right or up, including a misspelled one, swipes down.
			Vector2 d = dir == "left" ? new Vector2(-1, 0) : dir == "right" ? new Vector2(1, 0) : dir == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
			Touch(TouchPhase.Began, centre);
			// The finger moves to 100, 200 and 300 pixels out, then ends at 300. A right swipe
			// passes x 740, 840 and 940, over five frames in all.
			for (int i = 1; i <= 3; i++) Touch(TouchPhase.Moved, centre + d * (100f * i));
			Touch(TouchPhase.Ended, centre + d * 300f);
		}

		/// <summary>The scene's component of the named script type, active ones first.</summary>
		public static Component Find(string type)
		{
			// Components are matched by short type name, so namespaces are ignored. Objects that
			// are inactive are searched too.
			var all = Engine.SceneObjects().SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Name == type).ToList();
			// An active match wins. Failing that, the first inactive one is returned; with none,
			// the result is null.
			return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
		}

		static void Click(string target, string arg)
		{
			// The target reads "Type.Method". Without a dot, tm[1] throws, and Run prints the
			// error.
			string[] tm = target.Split('.');
			Component c = Find(tm[0]);
			if (c == null) { Console.WriteLine("Error: no " + tm[0] + " in the scene"); return; }
			// Private methods count too. The first method with that name and 0 or 1 parameters,
			// depending on whether an argument was given, is used.
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == tm[1] && x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
			if (m == null) { Console.WriteLine("Error: no " + target + (arg == null ? "()" : "(arg)")); return; }
			// The argument text is converted to the parameter's type, so "2" becomes the int 2 for
			// an int parameter.
			object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			// An exception thrown inside the called method is printed with its stack trace. A
			// failed conversion above instead reaches Run's handler.
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Console.WriteLine("Error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
		}

		static void MoveSlider(string target, float value)
		{
			string[] tf = target.Split('.');
			Component c = Find(tf[0]);
			// The field may be private, and its value must be a Slider; any other case reports "no
			// slider".
			FieldInfo f = c == null ? null : c.GetType().GetField(tf[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Slider s = f == null ? null : f.GetValue(c) as Slider;
			if (s == null) { Console.WriteLine("Error: no slider " + target); return; }
			// The value setter runs the slider's onValueChanged listeners, so the callbacks wired
			// by Kit.Settings fire as they would on a drag.
			s.value = value;
		}

		static void SendEvent(string name, string method)
		{
			// GameObject.Find only finds active objects.
			GameObject g = GameObject.Find(name);
			if (g == null) { Console.WriteLine("Error: no active object " + name); return; }
			// With DontRequireReceiver, a method name that nothing handles is ignored silently.
			g.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The scene's name and its active objects, with their texts, images, sliders and buttons.</summary>
		public static string Show()
		{
			var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
			// Only active roots are listed. Depth 1 indents them two spaces under the scene line.
			foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy)) ShowTree(root, 1, sb);
			return sb.ToString();
		}

		static void ShowTree(GameObject g, int depth, StringBuilder sb)
		{
			sb.Append(new string(' ', depth * 2)).Append(g.name);
			Text t = g.GetComponent<Text>();
			if (t != null) sb.Append(" text=\"").Append(t.text).Append('"');
			TextMesh tm = g.GetComponent<TextMesh>();
			if (tm != null) sb.Append(" text=\"").Append(tm.text).Append('"');
			Image i = g.GetComponent<Image>();
			// The fill is shown only below 1, with at most two decimals; for example, 0.5 prints "
			// fill=0.5".
			if (i != null) sb.Append(" image=").Append(i.sprite != null ? i.sprite.name : "none").Append(i.fillAmount < 1f ? " fill=" + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "");
			RawImage r = g.GetComponent<RawImage>();
			if (r != null) sb.Append(" picture=").Append(r.texture != null ? r.texture.width + "x" + r.texture.height : "none");
			Slider s = g.GetComponent<Slider>();
			if (s != null) sb.Append(" slider=").Append(s.value.ToString("0.##", CultureInfo.InvariantCulture));
			Button b = g.GetComponent<Button>();
			if (b != null) sb.Append(b.interactable ? " [button]" : " [button, disabled]");
			sb.Append('\n');
			// Children inactive in themselves are skipped, along with their subtrees. activeSelf
			// suffices because the parent is already known to be shown.
			foreach (Transform c in g.transform) if (c.gameObject.activeSelf) ShowTree(c.gameObject, depth + 1, sb);
		}
	}
}
