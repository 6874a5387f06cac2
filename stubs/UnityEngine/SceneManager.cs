// Stand-in for the Unity engine: scene loading. A scene is built by the loader that the
// example registers; objects not kept by DontDestroyOnLoad go with the old scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Builds the named scene's objects; returns false for an unknown name. Set by the example.</summary>
		public static Func<string, bool> loader;
		/// <summary>The scene names in build order.</summary>
		public static List<string> buildScenes = new List<string>();

		static Scene active;
		static string pending;
		static AsyncOperation pendingOp;
		static readonly List<AsyncOperation> asyncQueue = new List<AsyncOperation>();

		internal static void Reset() { active = new Scene(); pending = null; pendingOp = null; asyncQueue.Clear(); }

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { pending = sceneName; pendingOp = null; }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { sceneName = sceneName, startFrame = Time.frameCount };
			asyncQueue.Add(op);
			return op;
		}

		/// <summary>Loads the scene now, as the start does.</summary>
		public static void LoadNow(string sceneName)
		{
			string canonical = buildScenes.FirstOrDefault(s => string.Equals(s, sceneName, StringComparison.OrdinalIgnoreCase)) ?? sceneName;
			Debug.Log("[scene] loading " + canonical);
			Engine.UnloadScene();
			active = new Scene { name = canonical };
			bool ok = false;
			Engine.Load(() => ok = loader != null && loader(canonical));
			if (!ok) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
		}

		internal static void EndOfFrame()
		{
			if (pending == null)
			{
				AsyncOperation op = asyncQueue.FirstOrDefault(o => o.startFrame < Time.frameCount && o.allowSceneActivation);
				if (op == null) return;
				asyncQueue.Remove(op);
				pending = op.sceneName;
				pendingOp = op;
			}
			string name = pending;
			AsyncOperation done = pendingOp;
			pending = null; pendingOp = null;
			LoadNow(name);
			if (done != null) done.Complete();
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal int startFrame;
		bool finished;
		public bool allowSceneActivation = true;
		public bool isDone { get { return finished; } }
		public float progress { get { return finished ? 1f : 0.9f; } }
		internal void Complete() { finished = true; }
	}
}
