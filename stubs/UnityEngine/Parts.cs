// A plain stand-in for the Unity engine: time, log, random, input, camera, animator, sound and cursor.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts a fixed 0.02 s in this stub, so time is frameCount times 0.02; in
		/// Unity, deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static int frameCount { get; internal set; }
		public static float time => frameCount * deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	// Set by the host. Mouse button n is the button named Fire(n+1).
	public static class Input
	{
		static readonly HashSet<string> held = new(), down = new();
		static readonly Dictionary<string, float> axes = new();
		public static Vector3 mousePosition;

		public static void Press(string button)
		{
			held.Add(button);
			down.Add(button);
		}

		public static void Release(string button) => held.Remove(button);
		public static void SetAxis(string axis, float value) => axes[axis] = value;
		public static bool GetButtonDown(string button) => down.Contains(button);
		public static bool GetButton(string button) => held.Contains(button);
		public static bool GetMouseButton(int button) => GetButton("Fire" + (button + 1));
		public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);

		internal static void Clear(bool all)
		{
			down.Clear();
			if (all)
			{
				held.Clear();
				axes.Clear();
				mousePosition = default;
			}
		}
	}

	public class Camera : Component
	{
		/// <summary>
		/// Here the first active camera found counts as main; Unity also requires the MainCamera
		/// tag.
		/// </summary>
		public static Camera main => Engine.Find<Camera>();
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
	}

	public class Animator : Component
	{
		public readonly List<string> triggers = new();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class AudioSource : Component
	{
		public float length;
		int end;
		public void Play() => end = Time.frameCount + (int)System.Math.Round(length / Time.deltaTime);
		public bool isPlaying => Time.frameCount < end;
	}

	public class Texture2D : Object
	{
		public readonly int width, height;

		public Texture2D(int width, int height) => (this.width, this.height) = (width, height);
	}

	public enum CursorMode { Auto }

	public static class Cursor
	{
		public static Texture2D texture;
		public static Vector2 hotspot;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode)
		{
			Cursor.texture = texture;
			Cursor.hotspot = hotspot;
		}
	}
}
