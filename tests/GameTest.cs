using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs on a fresh engine and a fresh data folder, loads its scene as the example does,
/// and reads what the game printed.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string dir = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	/// <summary>Prefs set before the scene loads, as an earlier run would have left them.</summary>
	protected static void Pref(string key, int value) { PlayerPrefs.SetInt(key, value); }

	protected void Start(string scene, Action before = null)
	{
		Engine.Reset();
		if (before != null) { before(); PlayerPrefs.Save(); }
		Game.Start(scene);
	}

	protected void Run(params string[] lines) { foreach (string l in lines) Game.Run(l); }

	protected string Log { get { return output.ToString(); } }
	protected string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static T Get<T>() where T : Component { return (T)Game.Find(typeof(T).Name); }

	// The levels.
	protected static HeroScript Hero { get { return Get<HeroScript>(); } }
	protected static float Z { get { return Hero.transform.position.z; } }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static int Int(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>A level with its tutorial slide already seen, as after the first level.</summary>
	protected void Play(string scene, Action before = null)
	{
		Start(scene, () => { Pref("ShowTutOnce", 1); if (before != null) before(); });
	}
}
