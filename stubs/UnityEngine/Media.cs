// The engine's stand-in (see README): media are blank placeholders with no renderer or speaker;
// the GUI writes each frame's screen as entries. Written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1, time, length;
		public WrapMode wrapMode;
		public int layer;

		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	/// <summary>Keeps a state per clip and the clip that plays.</summary>
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public WrapMode wrapMode;

		public AnimationState this[string name] => states.GetValueOrDefault(name);
		public void Play(string animation) => playing = animation;
		public void CrossFade(string animation, float fadeLength = 0.3f) => playing = animation;
		public void Stop() => playing = null;

		/// <summary>The stand-in's own: gives the model a clip.</summary>
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

		/// <summary>The stand-in's own: tells whether that clip plays.</summary>
		public bool IsPlaying(string name) => playing == name;

		internal override void Copied() => states = states.ToDictionary(s => s.Key, s => s.Value.Copy());
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() => PlayOneShot(clip);
		public void PlayOneShot(AudioClip clip)
		{
			if(clip)
				MonoBehaviour.print("sound: " + clip.name);
		}
		public void Stop() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Light : Component
	{
		public bool enabled = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));

		/// <summary>Casts from the camera through that pixel, by the field of view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float scale = MathF.Tan(fieldOfView * MathF.PI / 360) / (Screen.height / 2f);
			var through = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
			return new Ray(transform.position, transform.TransformDirection(through));
		}
	}

	/// <summary>Each call adds an entry to the frame's screen; the screen is 800 by 600.</summary>
	public static class GUI
	{
		internal static List<(string kind, Rect rect, string text)> screen;
		internal static Vector2? click;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;

		public static GUISkin skin;

		internal static void Begin()
		{
			screen = new List<(string, Rect, string)>();
			groups.Clear();
			offset = Vector2.zero;
		}

		internal static Rect Add(string kind, Rect position, string text)
		{
			position.x += offset.x;
			position.y += offset.y;
			screen.Add((kind, position, text));
			return position;
		}

		public static void Label(Rect position, string text) => Add("Label", position, text);
		public static void Label(Rect position, Texture image) => Add("Label", position, image ? image.name : "");
		public static void Box(Rect position, string text) => Add("Box", position, text);

		/// <summary>The first button that holds the frame's click takes it.</summary>
		public static bool Button(Rect position, string text)
		{
			var rect = Add("Button", position, text);
			if(!(click is Vector2 point) || !rect.Contains(point))
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
			=> Add("Texture", position, image ? image.name : "");

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() => offset = groups.Pop();
	}

	public static class GUILayout
	{
		public static void Label(string text) => GUI.Add("Label", new Rect(0, 0, 0, 0), text);
	}
}
