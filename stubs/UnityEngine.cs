// Stand-in for Unity's engine: objects, components and the messages Unity sends them.
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags
	{
		HideAndDontSave
	}

	public class Object
	{
		public HideFlags hideFlags;

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static void Destroy(Object obj) => SendMessage(obj, "OnDestroy");

		// A message is a non-public method found by name.
		internal static void SendMessage(Object target, string message) =>
			target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, null);
	}

	public class GameObject : Object
	{
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			var component = new T { gameObject = this };
			SendMessage(component, "Awake");
			return component;
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Sprite
	{
	}
}
