// Stand-in for the Unity engine, which can't run here: the game objects, components, coroutines, triggers and
// frame loop that the game's scripts call, doing that work as Unity does it for them. Engine.Frame is the host's
// call that runs one frame; Engine.Reset empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity clones any Object; this stub casts to GameObject, and it copies components with
		/// MemberwiseClone, so any reference held by a copied component is the same as the
		/// original's.
		/// </summary>
		public static Object Instantiate(Object original) => Clone((GameObject) original, null, original.name + "(Clone)");

		static GameObject Clone(GameObject original, Transform parent, string name)
		{
			GameObject copy = new GameObject(name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Skip(1))
			{
				Component clone = (Component) component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, copy.transform, child.gameObject.name);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Unity destroys at the end of the frame; here the object is marked at once, and a
			// GameObject leaves the scene straight away, so Find no longer sees it in the same
			// frame.
			obj.destroyed = true;
			if (obj is Component component)
				component.gameObject.components.Remove(component);
			else
			{
				GameObject gameObject = (GameObject) obj;
				foreach (GameObject o in gameObject.Family())
				{
					o.destroyed = true;
					Engine.objects.Remove(o);
				}
				gameObject.transform.parent = null;
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform) components[0];
		public bool active
		{
			get => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
			set => activeSelf = value;
		}
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
		internal IEnumerable<GameObject> Family() => transform.children.SelectMany(t => t.gameObject.Family()).Prepend(this);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>A child keeps its place beside its parent: position is the parent's position plus localPosition.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 kept = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = kept;
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now, and on from there in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Coroutine { owner = this, routine = routine });
	}

	class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;

		internal bool Ready => Time.frameCount > frame && (routine.Current is WaitForSeconds wait ? Time.time >= wait.until
			: !(routine.Current is WWW www) || www.isDone);
	}

	public class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public class Collider2D : Component { }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		internal static string levelToLoad;

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
			Resources.assets.Clear();
			Input.keys.Clear();
			Input.mouse = false;
			Time.frameCount = 0;
			levelToLoad = null;
		}

		/// <summary>One frame: Start where it is due, the triggers, Update, the coroutines that are due, then a level load.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> behaviours = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Triggers();
			foreach (MonoBehaviour behaviour in behaviours.Where(Alive))
				Call(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToList())
				if (!Alive(coroutine.owner))
					coroutines.Remove(coroutine);
				else if (coroutine.Ready)
				{
					coroutines.Remove(coroutine);
					Resume(coroutine);
				}
			if (levelToLoad != null)
			{
				foreach (GameObject o in objects)
					o.destroyed = true;
				objects.Clear();
				coroutines.Clear();
				levelToLoad = null;
			}
			Input.keysBefore = new HashSet<KeyCode>(Input.keys);
			Input.mouseBefore = Input.mouse;
			Time.frameCount++;
		}

		internal static void Resume(Coroutine coroutine)
		{
			coroutine.frame = Time.frameCount;
			if (coroutine.routine.MoveNext())
				coroutines.Add(coroutine);
		}

		static bool Alive(MonoBehaviour behaviour) => !behaviour.destroyed && !behaviour.gameObject.destroyed && behaviour.gameObject.active;

		static object Call(MonoBehaviour behaviour, string method, params object[] arguments) => behaviour.GetType()
			.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);

		/// <summary>OnTriggerEnter2D on both objects of each pair of active boxes that begins to overlap.</summary>
		static void Triggers()
		{
			List<BoxCollider2D> boxes = objects.Where(o => o.active).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Vector3 distance = boxes[i].transform.position - boxes[j].transform.position;
					// Unlike Unity, which needs a trigger collider and a Rigidbody2D for
					// OnTriggerEnter2D, here any two overlapping active boxes count.
					if (Math.Abs(distance.x) < (boxes[i].size.x + boxes[j].size.x) / 2 && Math.Abs(distance.y) < (boxes[i].size.y + boxes[j].size.y) / 2)
						now.Add((boxes[i], boxes[j]));
				}
			foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(touching).ToList())
			{
				Enter(a, b);
				Enter(b, a);
			}
			touching = now;
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Alive(behaviour) && Call(behaviour, "OnTriggerEnter2D", other) is IEnumerator routine)
					behaviour.StartCoroutine(routine);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) => assets.GetValueOrDefault(path);

		/// <summary>Host side: registers an asset under a path; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject prefab)
				foreach (GameObject o in prefab.Family())
					Engine.objects.Remove(o);
		}
	}
}
