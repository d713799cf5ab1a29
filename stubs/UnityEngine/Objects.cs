// A stand-in for the Unity engine: objects, the scene's GameObjects and their components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name { get; set; }

		// A destroyed Object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only public fields are copied here, and an array or other plain reference stays shared
		/// with the original. Unity instead copies every serialized field, private [SerializeField]
		/// ones too, into new arrays and lists.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var component = original as Component;
			var source = component != null ? component.gameObject : (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			var parts = source.components;
			for (int i = 1; i < parts.Count; i++)
				copy.Attach((Component)Activator.CreateInstance(parts[i].GetType()));
			for (int i = 0; i < parts.Count; i++) {
				foreach (var field in parts[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = field.GetValue(parts[i]);
					if (value is Object o && (object)o == source) value = copy;
					else if (value is Component c && (object)c.gameObject == source) value = copy.components[parts.IndexOf(c)];
					field.SetValue(copy.components[i], value);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var part in copy.components.ToList()) Engine.Call(part, "Awake");
			return component != null ? copy.components[parts.IndexOf(component)] : copy;
		}

		// Takes effect at the end of the frame, or t scaled seconds later.
		public static void Destroy(Object obj, float t = 0) {
			Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Engine.time + t));
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Engine.scene.Concat<Object>(Engine.scene.SelectMany(o => o.components)).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach (RequireComponent needed in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(needed.type) == null) AddComponent(needed.type);
			var part = Attach((Component)Activator.CreateInstance(type));
			if (Engine.scene.Contains(this)) Engine.Call(part, "Awake");
			return part;
		}
		internal Component Attach(Component part) {
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(o => o.name == name); }
		/// <summary>
		/// A tag that no object has gives null here, and so does a tag that is not defined, for
		/// which Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// A message that no component receives is ignored here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var part in gameObject.components.ToList())
				part.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(part, new[] { value });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// This is a plain field, so turning it on or off sends no OnEnable or OnDisable here,
		/// unlike in Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the routine to its first yield at once; the frame loop goes on with it.
		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine { owner = this, body = routine };
			coroutine.Step();
			if (!coroutine.done) Engine.routines.Add(coroutine);
			return coroutine;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal object waitingFor;
		internal float until;
		internal bool done;

		internal void Step() {
			if (owner == null) { done = true; return; }
			if (waitingFor is Coroutine inner && !inner.done || waitingFor is WaitForSeconds && Engine.time < until) return;
			if (!body.MoveNext()) { done = true; return; }
			waitingFor = body.Current;
			if (waitingFor is WaitForSeconds wait) until = Engine.time + wait.seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
