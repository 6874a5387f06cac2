// Stand-in for the Unity engine: PlayerPrefs, kept in a file (prefs.txt) under
// Application.persistentDataPath, which the GAME_DATA_DIR setting chooses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool dirty;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); dirty = true; }
		public static void Save() { dirty = true; Flush(); }

		static void Set(string key, object value) { values[key] = value; dirty = true; }

		/// <summary>Every saved key, in order, as "key = value".</summary>
		public static IEnumerable<string> Dump()
		{
			return values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + " = " + Format(p.Value));
		}

		static string Format(object v) { return v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : v.ToString(); }

		internal static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p =>
				(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Format(p.Value))));
		}

		internal static void Load()
		{
			values.Clear();
			dirty = false;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Uri.UnescapeDataString(f[1]), v = Uri.UnescapeDataString(f[2]);
				if (f[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (f[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}
	}
}
