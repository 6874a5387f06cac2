// Stand-in for the Unity engine: the UI (UnityEngine.UI, UnityEngine.EventSystems) as plain
// data. A slider's onValueChanged runs the handlers that the scene wires to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();
		public void AddListener(Action<T> a) { listeners.Add(a); }
		public void Invoke(T value) { foreach (Action<T> a in listeners.ToArray()) a(value); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		/// <summary>
		/// These are plain fields, so changing them does not re-clamp value, while Unity's minValue
		/// and maxValue setters re-clamp it at once.
		/// </summary>
		public float minValue, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		float v;
		public float value
		{
			get { return v; }
			set { float n = Mathf.Clamp(value, minValue, maxValue); if (n == v) return; v = n; onValueChanged.Invoke(v); }
		}
	}
}
