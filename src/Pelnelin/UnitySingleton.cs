using System.Reflection;
using UnityEngine;

namespace Pelnelin
{
	/// <summary>
	/// Says how UnitySingleton creates the instance of the class it marks. destroyWithScene keeps the
	/// instance in the scene it was made in; otherwise it lives across scene loads. A class with no
	/// attribute is made on a new GameObject and kept across scene loads.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class UnitySingletonAttribute : System.Attribute
	{
		public enum Type
		{
			LoadedFromResources,
			CreateOnNewGameObject
		}

		public readonly Type type;
		public readonly bool destroyWithScene;
		public readonly string resourceName;

		public UnitySingletonAttribute(Type type, bool destroyWithScene = false, string resourceName = null)
		{
			this.type = type;
			this.destroyWithScene = destroyWithScene;
			this.resourceName = resourceName;
		}
	}

	/// <summary>
	/// One live instance of T, made on first use of Instance. Once that instance is destroyed (for
	/// example with its scene), the next use of Instance makes a new one.
	/// </summary>
	public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				// Unity's == also counts a destroyed object as null.
				if (instance == null)
					instance = CreateInstance();
				return instance;
			}
		}

		public static bool InstanceExists => instance != null;

		public static void TouchInstance()
		{
			_ = Instance;
		}

		static T CreateInstance()
		{
			UnitySingletonAttribute attr = typeof(T).GetCustomAttribute<UnitySingletonAttribute>();

			GameObject go;
			if (attr != null && attr.type == UnitySingletonAttribute.Type.LoadedFromResources)
				go = Object.Instantiate(Resources.Load<GameObject>(attr.resourceName));
			else
				go = new GameObject(typeof(T).Name);

			if (attr == null || !attr.destroyWithScene)
				Object.DontDestroyOnLoad(go);

			T component = go.GetComponent<T>();
			return component != null ? component : go.AddComponent<T>();
		}
	}
}
