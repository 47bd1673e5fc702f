// The engine's stand-in (see README): the scene, the frame, level loading, messages, coroutines,
// and the runner that plays the levels from commands. Load, Command and Run are its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runner
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double at;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Action[] levels;
		static int frame;
		internal static int? pendingLevel;
		internal static bool building, quit;
		internal static TextWriter output = Console.Out;

		/// <summary>Starts the engine afresh with the levels' builders and loads level 0.</summary>
		public static void Load(Action[] builders, TextWriter writer)
		{
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			Input.held.Clear();
			Input.last.Clear();
			Input.axes.Clear();
			Physics.Reset();
			GUI.Begin();
			Time.now = Time.real = frame = 0;
			Time.timeScale = 1;
			Random.numbers = new System.Random(1);
			pendingLevel = null;
			quit = false;
			levels = builders;
			output = writer;
			LoadLevel(0);
		}

		/// <summary>Reads commands until the input ends or the game quits.</summary>
		public static void Run(TextReader input)
		{
			string line;
			while((line = input.ReadLine()) != null && Command(line)) { }
		}

		/// <summary>Carries out one command; false once the game has quit.</summary>
		public static bool Command(string line)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var rest = string.Join(" ", words.Skip(1));
			float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
			switch(words.FirstOrDefault())
			{
				case null: break;
				case "wait":
					for(int n = (int)Math.Round(Number(1) / 0.02); n > 0 && !quit; n--)
						Frame();
					break;
				case "hold": Input.held.Add(rest); break;
				case "release": Input.held.Remove(rest); break;
				case "axis": Input.axes[words[1]] = Number(2); break;
				case "key":
					Input.held.Add(rest);
					Frame();
					Input.held.Remove(rest);
					Frame();
					break;
				case "click":
					var button = GUI.screen.FindIndex(e => e.kind == "Button" && e.text == rest);
					if(button < 0)
					{
						output.WriteLine("no button " + rest);
						break;
					}
					var r = GUI.screen[button].rect;
					GUI.click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
					Frame();
					GUI.click = null;
					Frame();
					break;
				case "goto": Walk(new Vector3(Number(1), Number(2), Number(3))); break;
				case "turn": GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(Number(1), Number(2), Number(3)); break;
				case "screen":
					foreach(var (kind, rect, text) in GUI.screen)
						output.WriteLine($"{kind} {rect.x:0.#} {rect.y:0.#} {rect.width:0.#} {rect.height:0.#} {text.Replace("\n", "\\n")}");
					break;
				case "quit": quit = true; break;
				default: output.WriteLine("unknown command " + line); break;
			}
			return !quit;
		}

		/// <summary>Walks the player toward the point, a quarter unit a frame, until there or stopped
		/// for two frames.</summary>
		static void Walk(Vector3 target)
		{
			var player = GameObject.FindWithTag("Player");
			for(int stopped = 0; player && !quit && stopped < 2;)
			{
				var controller = (CharacterController)player.GetComponent(typeof(CharacterController));
				var from = player.transform.position;
				var way = target - from;
				if(way.magnitude < 0.01f)
					break;
				controller.Move(way.magnitude > 0.25f ? way.normalized * 0.25f : way);
				Frame();
				stopped = Vector3.Distance(player.transform.position, from) < 0.001f ? stopped + 1 : 0;
			}
		}

		/// <summary>
		/// Every frame here adds a fixed 0.02 seconds, times the time scale, and runs FixedUpdate
		/// once while the scale is above zero; in Unity, frames vary in length and FixedUpdate runs
		/// zero or more times a frame.
		/// </summary>
		static void Frame()
		{
			frame++;
			Time.now += 0.02 * Time.timeScale;
			Time.real += 0.02;
			var live = objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach(var behaviour in live.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			if(Time.timeScale > 0)
			{
				Each(live, "FixedUpdate");
				Physics.Step();
			}
			Each(live, "Update");
			foreach(var routine in routines.ToList())
				// Times are compared to a ten-thousandth of a second, as frames add up in floating point.
				if(!routine.owner)
					routines.Remove(routine);
				else if(Time.now + 1e-4 >= routine.at && frame >= routine.frame && !Step(routine))
					routines.Remove(routine);
			Each(live, "LateUpdate");
			GUI.Begin();
			Each(live, "OnGUI");
			foreach(var due in doomed.Where(d => d.at <= Time.now + 1e-4).ToList())
			{
				doomed.Remove(due);
				Remove(due.obj);
			}
			Input.last.Clear();
			Input.last.UnionWith(Input.held);
			if(pendingLevel is int level)
			{
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach(var behaviour in live)
				if(behaviour)
					Call(behaviour, message, null);
		}

		/// <summary>Destroys every root object that was not kept, then builds the level.</summary>
		static void LoadLevel(int index)
		{
			foreach(var go in objects.Where(go => !go.transform.parent && !go.kept).ToList())
				Remove(go);
			building = true;
			levels[index]();
			building = false;
			foreach(var behaviour in objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
				Awake(behaviour);
		}

		static void Remove(Object obj)
		{
			if(obj is GameObject go)
			{
				foreach(Transform child in go.transform)
					Remove(child.gameObject);
				go.transform.parent = null;
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
			else if(obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		internal static void Awake(MonoBehaviour behaviour)
		{
			if(building || behaviour.awoken)
				return;
			behaviour.awoken = true;
			Call(behaviour, "Awake", null);
		}

		/// <summary>Calls the method of that name, public or not, passing the value where it takes one;
		/// one that returns IEnumerator runs as a coroutine. False when there is no such method.</summary>
		static bool Call(MonoBehaviour behaviour, string name, object value)
		{
			var type = behaviour.GetType();
			if(!methods.TryGetValue((type, name), out var method))
			{
				for(var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[(type, name)] = method;
			}
			if(method == null)
				return false;
			var parameters = method.GetParameters();
			var args = parameters.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, parameters[0].ParameterType) : value };
			try
			{
				if(method.Invoke(behaviour, args) is IEnumerator routine)
					StartCoroutine(behaviour, routine);
			}
			catch(TargetInvocationException e)
			{
				Log(e.InnerException);
			}
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach(var behaviour in targets.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
				received |= Call(behaviour, name, value);
			if(!received && options == SendMessageOptions.RequireReceiver)
				output.WriteLine("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Runs the body at once up to its first yield.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			if(Step(routine))
				routines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			try
			{
				if(!routine.body.MoveNext())
					return false;
			}
			catch(Exception e)
			{
				Log(e);
				return false;
			}
			// Here any yield other than WaitForSeconds, a yielded coroutine included, resumes on
			// the next frame; Unity waits for a yielded coroutine to finish.
			routine.at = routine.body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
			routine.frame = frame + 1;
			return true;
		}

		static void Log(Exception e) => output.WriteLine(e.GetType().Name + ": " + e.Message);
	}
}
