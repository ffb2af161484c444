// A plain stand-in for the Unity engine: the UI parts, UnityEvent and the scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value, maxValue;
	}

	public class Image : MonoBehaviour { }

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new();

		// A click by the host.
		public void Click()
		{
			if (interactable)
				onClick.Invoke();
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new();
		public void AddListener(Action call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (var call in listeners)
				call();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
	}
}
