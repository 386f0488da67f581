// Stand-in for the watermark plugin, and for UnpatchSelf, which the loader's Harmony has.
namespace AddWatermark
{
	public static class API
	{
		public static bool Active { get; private set; }

		public static void ActivateWatermark() => Active = true;
	}
}

namespace HarmonyLib
{
	public static class HarmonyExtensions
	{
		public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
	}
}
