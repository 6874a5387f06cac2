// Stand-in for plug-ins that src/ only names in using directives: Anti-Cheat Toolkit's obscured
// types, Unity's standard effects assets and Game Center; each namespace holds one dummy type so it exists.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal static class Unused
	{
	}
}

namespace UnityStandardAssets.Effects
{
	internal static class Unused
	{
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class Unused
	{
	}
}
