// Stand-in for the Unity engine's objects, components, messages and frame loop: only what src/ and host/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool _Destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? (object)a == (object)b : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static bool Alive(Object o) { return (object)o != null && !o._Destroyed; }

		// A component goes at once; an object at the end of the frame.
		public static void Destroy(Object o)
		{
			if (o is Component c)
			{
				c._Destroyed = true;
				// Unity also holds a component's destruction until the end of the frame. Here the
				// component is gone from GetComponent at once.
				c.gameObject.components.Remove(c);
			}
			else
				Engine.doomed.Add((GameObject)o);
		}

		public static void DontDestroyOnLoad(Object o) { ((GameObject)o)._Keep = true; }

		public static Object FindObjectOfType(Type type)
		{
			// Only components are searched, so a GameObject type gives null. Unity's
			// FindObjectOfType can also return GameObjects.
			return Engine.All<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Clone(original, null, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, position, rotation);
		}

		static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			if (position.HasValue)
			{
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation;
			}
			foreach (Component c in copies.Values.OfType<Component>())
				Engine.Awake(c);
			return (T)copies[original];
		}

		// New instances get the public fields of the original's components; private fields keep their initial values.
		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			// The copy keeps the source's name. Unity appends "(Clone)" to the root clone's name,
			// so a Find by the original name matches clones here but not in Unity.
			var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			go.transform.parent = parent;
			copies[source] = go;
			foreach (Component c in source.components)
			{
				Component n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = f.GetValue(c);
					// Lists and other reference fields stay shared with the original, and private
					// SerializeField fields are not copied. Unity gives the clone its own
					// serialized lists and copies serialized private fields too.
					f.SetValue(n, value is Array a ? a.Clone() : value);
				}
				if (n != go.transform)
					go.Attach(n);
				copies[c] = n;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, copies);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public readonly Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		internal bool _Live = true, _Keep;

		// A new object is live in the scene at once.
		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// No OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Awake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c._GameObject = this;
			components.Add(c);
		}

		// The active object of that name, as the engine's GameObject.Find.
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject _GameObject;
		public GameObject gameObject { get { return _GameObject; } }
		public Transform transform { get { return _GameObject.transform; } }
		public T GetComponent<T>() where T : Component { return _GameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _Started;

		public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = method, due = Engine.frame + Engine.Frames(time), repeat = Engine.Frames(repeatRate) });
		}

		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(c => c.target == this && c.method == method); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform _Parent;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _Parent; }
			set
			{
				_Parent?.children.Remove(this);
				// Local values are kept, so the world position moves. Unity's parent setter keeps
				// the world position and changes the local values instead.
				_Parent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return _Parent == null ? localPosition : _Parent.TransformPoint(localPosition); }
			set { localPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation { get { return _Parent == null ? localRotation : _Parent.rotation * localRotation; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _Parent == null ? p : _Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((_Parent == null ? point : _Parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		// Finds children by path, inactive ones too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	// The frame loop that the engine runs; host/ calls Frame and builds the scenes.
	internal static class Engine
	{
		internal class Call { public MonoBehaviour target; public string method; public int due, repeat; }

		internal const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static int frame;
		internal static string levelToLoad;
		internal static Action<string> sceneBuilder;
		static List<Component> _Pending;
		static HashSet<(Collider, Collider)> _Touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static int Frames(float seconds) { return (int)Math.Round(seconds / FrameTime); }

		internal static List<T> All<T>() { return objects.SelectMany(g => g.components).OfType<T>().ToList(); }

		// Sends a message by name to one component, private or public, if it has such a method.
		internal static void Send(Component c, string message, params object[] args)
		{
			var key = (c.GetType(), message);
			if (!_Methods.TryGetValue(key, out MethodInfo m))
				_Methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void SendAll(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, arg);
		}

		// Awake runs at once, except while a scene is being built: then after all its fields are set.
		internal static void Awake(Component c)
		{
			// Awake is sent even when the object is inactive. Unity sends it only once the
			// GameObject is active.
			if (_Pending != null)
				_Pending.Add(c);
			else
				Send(c, "Awake");
		}

		internal static void Build(Action build)
		{
			_Pending = new List<Component>();
			build();
			List<Component> pending = _Pending;
			_Pending = null;
			foreach (Component c in pending)
				if (c.gameObject._Live)
					Awake(c);
		}

		// Takes an object and its children out of the scene: destroyed, or kept aside as a prefab.
		internal static void Remove(GameObject go, bool destroy)
		{
			go._Live = false;
			objects.Remove(go);
			if (destroy)
			{
				go._Destroyed = true;
				go.components.ForEach(c => c._Destroyed = true);
			}
			foreach (Transform child in go.transform.children)
				Remove(child.gameObject, destroy);
		}

		static void Destroy(GameObject go)
		{
			go.transform.parent = null;
			Remove(go, true);
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && b.gameObject._Live && b.gameObject.activeInHierarchy; }

		static void Message(string message)
		{
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (b._Started && Runs(b))
					Send(b, message);
		}

		// One frame of 0.02 s: Starts due, FixedUpdate, physics, Invokes due, Update, OnGUI, destroys, then a scene load.
		internal static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (!b._Started && Runs(b))
				{
					b._Started = true;
					Send(b, "Start");
				}
			Message("FixedUpdate");
			Physics();
			foreach (Call c in invokes.Where(c => c.due <= frame).ToList())
			{
				if (!invokes.Contains(c))
					continue;
				if (c.repeat > 0 && c.target.gameObject._Live)
					c.due += c.repeat;
				else
					invokes.Remove(c);
				if (c.target.gameObject._Live)
					Send(c.target, c.method);
			}
			Message("Update");
			Message("OnGUI");
			doomed.Where(g => g._Live).ToList().ForEach(Destroy);
			doomed.Clear();
			for (int i = 0; i < Input.touches.Count; i++)
				Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Stationary };
			Input.key = null;
			GUI.clicked = null;
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				objects.Where(g => g.transform.parent == null && !g._Keep).ToList().ForEach(Destroy);
				Build(() => sceneBuilder(level));
			}
		}

		// Two active colliders that start to overlap meet: triggers if either is one, else a collision.
		static void Physics()
		{
			List<Collider> colliders = All<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					touching.Add((a, b));
					if (_Touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						SendAll(a.gameObject, "OnTriggerEnter", b);
						SendAll(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			_Touching = touching;
		}

		// A fresh start of the program: nothing live, no save data, no input.
		internal static void Reset()
		{
			objects.ToList().ForEach(g => Remove(g, true));
			invokes.Clear();
			doomed.Clear();
			_Touching.Clear();
			levelToLoad = null;
			frame = 0;
			PlayerPrefs.ints.Clear();
			Input.touches.Clear();
			Application.quitting = false;
		}
	}
}
