// Stand-in for BepInEx, the plugin loader.
using System;
using System.Collections.Generic;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
	public class BepInPlugin : Attribute
	{
		/// <summary>
		/// The arguments are dropped here, while BepInEx keeps the GUID, name and version on the
		/// attribute.
		/// </summary>
		public BepInPlugin(string GUID, string Name, string Version)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public BepInDependency(string DependencyGUID, DependencyFlags Flags)
		{
		}

		public enum DependencyFlags
		{
			HardDependency,
			SoftDependency
		}
	}

	public class BepInProcess : Attribute
	{
		public BepInProcess(string ProcessName)
		{
		}
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected ManualLogSource Logger { get; } = new();
	}
}

namespace BepInEx.Bootstrap
{
	public class PluginInfo
	{
	}

	public static class Chainloader
	{
		public static Dictionary<string, PluginInfo> PluginInfos { get; } = new();
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource
	{
	}
}
