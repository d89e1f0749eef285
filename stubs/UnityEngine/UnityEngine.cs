// Stand-in for the Unity engine, not the engine itself: only the members that the scripts in src/
// and the example call, so that they build and run as plain .NET. It loads no scenes and renders nothing.
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.live.SelectMany (g => g.components).OfType<T>().FirstOrDefault();
		}

		// The stand-in loads no scenes, so there is nothing more to keep.
		public static void DontDestroyOnLoad(Object target) {}

		public static implicit operator bool(Object exists)
		{
			return exists is not null;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject()
		{
			live.Add (this);
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance (componentType);
			component.gameObject = this;
			components.Add (component);
			Message (component, "Awake");
			return component;
		}

		public static GameObject Find(string name)
		{
			return live.Find (g => g.name == name);
		}

		// Unity's delivery of messages by name: each component's method of that name, private ones included.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				Message (component, methodName, value);
		}

		internal static void Message(Component component, string methodName, params object[] args)
		{
			component.GetType().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Transform
	{
		public Vector3 eulerAngles;

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = new Vector3 (Wrap (eulerAngles.x + xAngle), Wrap (eulerAngles.y + yAngle), Wrap (eulerAngles.z + zAngle));
		}

		private static float Wrap(float angle)
		{
			return angle - 360f * MathF.Floor (angle / 360f);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	// Plays the part of the engine's player loop, which the host drives one frame at a time.
	public static class PlayerLoop
	{
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (GameObject gameObject in GameObject.live.ToArray())
				foreach (Component component in gameObject.components.ToArray())
					GameObject.Message (component, "Update");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine (message);
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) {}
	}

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) {}
	}

	// There is no Java VM here: Java class names resolve to the stand-in classes of the same full name.
	public static class AndroidJNI
	{
		public static void AttachCurrentThread() {}
	}

	public class AndroidJavaObject
	{
		private readonly object target;

		internal AndroidJavaObject(object target)
		{
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			target.GetType().GetMethod (methodName).Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class AndroidJavaClass
	{
		private readonly Type type;

		public AndroidJavaClass(string className)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType (className, true);
		}

		public T GetStatic<T>(string fieldName)
		{
			// The static is handed back wrapped, as an AndroidJavaObject.
			return (T)(object)new AndroidJavaObject (type.GetField (fieldName).GetValue (null));
		}
	}
}
