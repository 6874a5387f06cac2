// Stand-in for the Unity engine: Application, Debug, Screen, Handheld and the Android bridge.
// There is no device: what would reach one is logged to standard output.
using System;
using System.IO;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Application
	{
		/// <summary>The data folder: the GAME_DATA_DIR setting, or a folder in the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game") : dir;
			}
		}
		public static string bundleIdentifier = "com.example.runner";
		public static int targetFrameRate = 60;
		public static bool hasQuit;

		/// <summary>
		/// Unlike Unity, which opens the link in the browser or closes the player, these calls only
		/// log. Quit also sets hasQuit, which stops Engine.Wait.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[url] " + url); }
		public static void Quit() { hasQuit = true; Debug.Log("[quit] Application.Quit"); }
		/// <summary>No renderer: writes a blank 1x1 PNG.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, Texture2D.BlankPng());
			Debug.Log("[screenshot] " + path);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path) { Debug.Log("[movie] " + path); return true; }
		/// <summary>
		/// The colour and control mode are ignored and true comes back at once. Unity plays the
		/// movie on a phone and does not return until it ends.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return PlayFullScreenMovie(path); }
	}

	/// <summary>No phone: the Java calls are logged.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("[android] new " + className + "(" + Describe(args) + ")"); }
		public void Call(string method, params object[] args) { Debug.Log("[android] " + className + "." + method + "(" + Describe(args) + ")"); }
		public T Call<T>(string method, params object[] args) { Call(method, args); return Make<T>(method); }
		public T GetStatic<T>(string field) { Debug.Log("[android] " + className + "." + field); return Make<T>(field); }
		public T CallStatic<T>(string method, params object[] args) { Debug.Log("[android] " + className + "." + method + "(" + Describe(args) + ")"); return Make<T>(method); }
		public void Dispose() { }
		/// <summary>
		/// Unlike Unity, no Java method runs. A call typed as a string returns the member's own
		/// name, a Java object comes back as a new stub named after it, and any other type gives
		/// its default.
		/// </summary>
		static T Make<T>(string what)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(what);
			if (typeof(T) == typeof(string)) return (T)(object)what;
			return default(T);
		}
		internal static string Describe(object[] args)
		{
			if (args == null) return "";
			return string.Join(", ", Array.ConvertAll(args, a => a is AndroidJavaObject ? ((AndroidJavaObject)a).className : a is string ? "\"" + a + "\"" : Convert.ToString(a)));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
