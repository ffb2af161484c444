// A plain stand-in for the Unity engine: objects, components and behaviours.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// The object leaves the scene at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
	}

	public class GameObject : Object
	{
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>())
				Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// This stub has no rotation: up is always world up and directions pass through unchanged,
		/// while Unity's follow the transform's rotation.
		/// </summary>
		public Vector3 up => Vector3.up;
		public void Translate(Vector3 translation) => position += translation;
		public Vector3 TransformDirection(Vector3 direction) => direction;
	}

	public class SerializeField : System.Attribute { }
}
