// The scenes, as Unity's scene files would hold them: each builder creates the objects, sets the
// fields and wires the buttons. The scene files of each part are in Scenes.*.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Example
{
	public static partial class Scenes
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);

		static Scenes()
		{
			AddSplashAndMainMenu();
			AddChapterSelection();
			AddArmory();
			AddLevels();
			AddCombatAndOlderMenus();
		}

		/// <summary>Every scene name, in build order.</summary>
		public static IEnumerable<string> Names { get { return builders.Keys; } }

		/// <summary>Builds the named scene; false when there is none.</summary>
		public static bool Build(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build)) return false;
			build();
			Kit.FillAll();
			return true;
		}

		static partial void AddSplashAndMainMenu();
		static partial void AddChapterSelection();
		static partial void AddArmory();
		static partial void AddLevels();
		static partial void AddCombatAndOlderMenus();
	}
}
