// The engine's stand-in (see README): a plain replacement for the Unity engine's objects,
// game objects, components, behaviours and transforms, written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj, float t = 0)
		{
			if(obj)
				Runner.doomed.Add((obj, Time.now + t));
		}

		public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;

		static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

		/// <summary>
		/// Copies the original's whole hierarchy into the scene at the pose; fields of the copies
		/// that referred inside the original's hierarchy refer to the matching copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(Owner(original), null, map);
			foreach(var component in map.Values.OfType<Component>())
				for(var type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach(var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if(field.GetValue(component) is Object value && map.TryGetValue(value, out var match))
							field.SetValue(component, match);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(var behaviour in map.Values.OfType<MonoBehaviour>())
				Runner.Awake(behaviour);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.transform.parent = parent;
			copy.transform.local = source.transform.local;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach(var component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.Copied();
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach(Transform child in source.transform)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>The stand-in's own: sets a level's prefab aside, out of the scene.</summary>
		public static T Prefab<T>(T original) where T : Object
		{
			foreach(var go in Owner(original).transform.Hierarchy())
				Runner.objects.Remove(go);
			return original;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			Runner.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool CompareTag(string tag) => this.tag == tag;
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		/// <summary>The stand-in's own in this form: adds a component, and first those it requires.</summary>
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(required.type) == null)
					AddComponent(required.type);
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// Awake is not called here while Runner.building is set or the object is outside the
			// scene list. Unity instead calls Awake at once when a behaviour is added to an active
			// object.
			if(component is MonoBehaviour behaviour && !Runner.building && Runner.objects.Contains(this))
				Runner.Awake(behaviour);
			return component;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> Runner.Send(new[] { this }, methodName, value, options);

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> Runner.Send(transform.Hierarchy(), methodName, value, options);

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag)
			=> Runner.objects.Where(go => go.CompareTag(tag)).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> gameObject.SendMessage(methodName, value, options);

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> gameObject.BroadcastMessage(methodName, value, options);

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var chain = new List<GameObject>();
			for(var t = transform; t != null; t = t.parent)
				chain.Add(t.gameObject);
			Runner.Send(chain, methodName, value, options);
		}

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Light light => (Light)GetComponent(typeof(Light));
		public Camera camera => (Camera)GetComponent(typeof(Camera));
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public ParticleEmitter particleEmitter => (ParticleEmitter)GetComponent(typeof(ParticleEmitter));

		/// <summary>Mends what a copy must not share with its original.</summary>
		internal virtual void Copied() { }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Runner.StartCoroutine(this, routine);
		public static void print(object message) => Runner.output.WriteLine(message);

		internal override void Copied() => awoken = started = false;
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 local;
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parent ? parent.position + Quaternion.Rotate(parent.rotation, local) : local;
			set => local = parent ? Quaternion.Rotate(Quaternion.Inverse(parent.rotation), value - parent.position) : value;
		}

		public Quaternion rotation
		{
			get => parent ? Quaternion.Multiply(parent.rotation, localRotation) : localRotation;
			set => localRotation = parent ? Quaternion.Multiply(Quaternion.Inverse(parent.rotation), value) : value;
		}

		public Vector3 eulerAngles { get => rotation.Angles(); set => rotation = Quaternion.Euler(value); }

		/// <summary>A new parent keeps the world pose.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root => parent ? parent.root : this;
		public Vector3 forward => TransformDirection(new Vector3(0, 0, 1));

		/// <summary>
		/// Only direct children whose name matches exactly are found. Unity's Transform.Find also
		/// accepts a slash-separated path to reach deeper descendants.
		/// </summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal IEnumerable<GameObject> Hierarchy()
			=> new[] { gameObject }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));

		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulerAngles) => localRotation = Quaternion.Multiply(localRotation, Quaternion.Euler(eulerAngles));
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public Vector3 TransformDirection(Vector3 direction) => Quaternion.Rotate(rotation, direction);
	}
}
