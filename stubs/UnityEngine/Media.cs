// Stand-in for the Unity engine: audio, animation, rendering, camera and particles. There is no
// device behind them: they keep plain data (what plays, which state is current, which texture).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float spatialBlend;
		public float time;
		public int priority = 128;
		public bool loop, mute, playOnAwake = true;
		bool playing;
		/// <summary>The clips played, newest last (one-shots included).</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; played.Add(clip); }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = true; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }

	public struct MatchTargetWeightMask
	{
		public Vector3 positionXYZWeight;
		public float rotationWeight;
		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { this.positionXYZWeight = positionXYZWeight; this.rotationWeight = rotationWeight; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public float length { get { return 1f; } }
		public bool IsName(string name) { return state == name || (state != null && state.EndsWith("." + name)); }
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>No clips: Play and SetTrigger make the name the current state.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string currentState = "";
		public float speed = 1f;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly List<string> history = new List<string>();

		void Enter(string state) { currentState = state; history.Add(state); }
		public void Play(string stateName) { Enter(stateName); }
		public void Play(string stateName, int layer) { Enter(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); }
		public void CrossFade(string stateName, float duration) { Enter(stateName); }
		public void SetTrigger(string name) { Enter(name); }
		public void ResetTrigger(string name) { }
		public void Rebind() { currentState = ""; parameters.Clear(); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = currentState }; }
		int matchedEntry = -1;
		/// <summary>
		/// No clip to match over: the root is put at once where the match ends (position by its
		/// weights), once per entry into the current state, as a match is done when its window ends.
		/// </summary>
		public void MatchTarget(Vector3 position, Quaternion rotation, AvatarTarget target, MatchTargetWeightMask mask, float startTime, float endTime)
		{
			if (matchedEntry == history.Count) return;
			matchedEntry = history.Count;
			Vector3 p = transform.position, w = mask.positionXYZWeight;
			transform.position = new Vector3(p.x + (position.x - p.x) * w.x, p.y + (position.y - p.y) * w.y, p.z + (position.z - p.z) * w.z);
		}
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationClip : Object { public float length; }

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float normalizedTime;
		public float length;
		public WrapMode wrapMode;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play() { playing = clip != null ? clip.name : "default"; return true; }
		public bool Play(string name) { playing = name; this[name].enabled = true; return true; }
		public void CrossFade(string name) { Play(name); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
		public void Rewind() { }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>Reads a PNG's width and height.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
		public byte[] EncodeToPNG() { return BlankPng(); }

		/// <summary>A blank 1x1 PNG (no renderer).</summary>
		internal static byte[] BlankPng()
		{
			return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; color = source.color; shader = source.shader; name = source.name; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string name, Texture t) { mainTexture = t; }
		public void SetColor(string name, Color c) { color = c; }
		public void SetFloat(string name, float value) { }
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
		Material[] mats;
		public Material[] materials { get { return mats ?? (material != null ? new[] { material } : new Material[0]); } set { mats = value; if (value != null && value.Length > 0) material = value[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public float depth;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public bool orthographic;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(Screen.width / 2f, Screen.height / 2f, Vector3.Distance(p, transform.position)); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + transform.forward * p.z; }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
		public MainModule main { get { return new MainModule(); } }
		public struct MainModule
		{
			public bool loop { get; set; }
			public float duration { get { return 1f; } }
		}
	}

	public class Sprite : Object { }

	public class Canvas : Behaviour { }

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector3 anchoredPosition3D { get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); } set { anchoredPosition = new Vector2(value.x, value.y); localPosition.z = value.z; } }
		public Vector2 sizeDelta;
		public Vector2 anchorMin, anchorMax, pivot, offsetMin, offsetMax;
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
	}
}
