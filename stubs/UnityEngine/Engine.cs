// The engine's stand-in (see README): time, screen, levels, input and the small types that src/
// names, written from what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A frame is 0.02 s times timeScale; real time counts 0.02 s a frame.</summary>
	public static class Time
	{
		internal static double now, real;
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float time => (float)now;
		public static float realtimeSinceStartup => (float)real;
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
		public static bool showCursor, lockCursor;
	}

	public static class Application
	{
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) => Runner.pendingLevel = index;
		public static void Quit() => Runner.quit = true;
	}

	/// <summary>Holds the buttons, keys and axes that the runner sets.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !last.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => last.Contains(buttonName) && !held.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key.ToString()) && !last.Contains(key.ToString());
		public static bool anyKey => held.Count > 0;
	}

	public enum KeyCode { Escape }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum WrapMode { Once, Loop }
	public enum ScaleMode { StretchToFill, ScaleToFit }

	/// <summary>Lines and icons are drawn by the editor only; none runs here.</summary>
	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) => type = requiredComponent;
	}
}
