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
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float spatialBlend;
		public bool loop, playOnAwake = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { playing = false; }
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
		public bool IsName(string name) { return state == name || (state != null && state.EndsWith("." + name)); }
	}

	/// <summary>No clips: Play and SetTrigger make the name the current state.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string currentState = "";
		public float speed = 1f;
		public bool applyRootMotion;
		public readonly List<string> history = new List<string>();

		readonly Dictionary<string, (float seconds, string next)> exits = new Dictionary<string, (float, string)>();
		string exitTo;
		float exitLeft;
		static readonly List<Animator> playing = new List<Animator>();

		/// <summary>
		/// A transition with exit time, as a scene's controller declares it: the state passes to next
		/// after seconds of the animator's own time, when its clip would end.
		/// </summary>
		public void AddExit(string state, float seconds, string next) { exits[state] = (seconds, next); }

		void Enter(string state)
		{
			currentState = state; history.Add(state);
			exitTo = null;
			if (!exits.TryGetValue(state, out var e)) return;
			(exitLeft, exitTo) = e;
			if (!playing.Contains(this)) playing.Add(this);
		}

		/// <summary>Runs the exit transitions once a frame, after the Updates as Unity's animation step.</summary>
		internal static void Step()
		{
			playing.RemoveAll(a => a.destroyed || a.exitTo == null);
			foreach (Animator a in playing.ToArray())
				if (a.enabled && a.gameObject.activeInHierarchy && (a.exitLeft -= Time.deltaTime * a.speed) <= 0f) a.Enter(a.exitTo);
		}
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); }
		public void SetTrigger(string name) { Enter(name); }
		public void ResetTrigger(string name) { }
		public void Rebind() { currentState = ""; exitTo = null; parameters.Clear(); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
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

	public class AnimationState
	{
		public float speed = 1f;
	}

	/// <summary>No clips, so no states to go through.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public IEnumerator GetEnumerator() { return new AnimationState[0].GetEnumerator(); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Reads a PNG's width and height.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public void SetPixel(int x, int y, Color color) { }

		/// <summary>A blank 1x1 PNG (no renderer).</summary>
		internal static byte[] BlankPng()
		{
			return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		Material[] mats;
		public Material[] materials { get { return mats ?? (material != null ? new[] { material } : new Material[0]); } set { mats = value; if (value != null && value.Length > 0) material = value[0]; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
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
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Sprite : Object { }

	public class Canvas : Behaviour { }

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector3 anchoredPosition3D { get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); } set { anchoredPosition = new Vector2(value.x, value.y); localPosition.z = value.z; } }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
