// A plain stand-in for the Unity engine: the player loop that the host drives, one frame at a time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The scene builders the host registers, by build index.
		public static System.Action[] scenes;
		public static readonly List<GameObject> objects = new();
		static readonly HashSet<MonoBehaviour> started = new();
		internal static readonly List<(Object obj, float at)> destroys = new();
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Frame()
		{
			Time.frameCount++;
			foreach (var behaviour in All<MonoBehaviour>())
				if (behaviour.enabled && started.Add(behaviour))
					Call(behaviour, "Start", null);
			// This stub runs FixedUpdate exactly once per frame, between the Start calls and
			// physics; Unity runs it zero or more times per frame on its fixed timestep.
			Send("FixedUpdate");
			Physics.Step();
			var camera = Camera.main;
			if (camera != null && Physics.Raycast(camera.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, out var hit, float.MaxValue))
				hit.collider.gameObject.SendMessage("OnMouseOver");
			Send("Update");
			objects.RemoveAll(o => destroys.Exists(d => d.obj == o && d.at <= Time.time));
			destroys.RemoveAll(d => d.at <= Time.time);
			Input.Clear(false);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)System.Math.Round(seconds / Time.deltaTime); n > 0; n--)
				Frame();
		}

		// Sets a field by name, private [SerializeField] ones too, as a scene file does.
		public static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, any).SetValue(target, value);

		public static T Find<T>() => All<T>().FirstOrDefault();

		internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

		internal static void Load(int index)
		{
			objects.Clear();
			started.Clear();
			destroys.Clear();
			Input.Clear(true);
			scenes[index]();
		}

		static void Send(string message) => All<MonoBehaviour>().ForEach(behaviour => Call(behaviour, message, null));

		internal static void Call(MonoBehaviour behaviour, string message, object value)
		{
			var method = behaviour.GetType().GetMethod(message, any);
			if (method != null && behaviour.enabled && behaviour.gameObject.activeSelf)
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
