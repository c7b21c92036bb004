// Stand-in for the Unity engine, which doesn't run here: the scene, its objects and components, and
// the frame loop, with only the members that src/ calls. RunFrame, ClearScene and Resources.Add are
// the stand-in's own, for the host (the example) to do what Unity's player and editor do.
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

		// A destroyed or missing object tests false.
		public static implicit operator bool (Object exists) => exists != null && !exists.destroyed;

		// Copies the object with its children and components into the scene, at its root.
		public static Object Instantiate (Object original) => ((GameObject)original).copy ();

		// Takes the object and its children out of the scene; null is ignored.
		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject && gameObject)
				gameObject.remove ();
		}

		// Only GameObjects are listed: the objects of the scene, in the order they came in.
		public static T[] FindObjectsOfType<T> () where T : Object => GameObject.scene.OfType<T> ().ToArray ();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name;
		public string tag = "Untagged";
		// Every object here is a UI object, so its transform is a RectTransform.
		public Transform transform { get; }

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<RectTransform> ();
			scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> () =>
			GetComponent<T> () ?? transform.children.Select (child => child.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (found => found != null);

		public static GameObject FindWithTag (string tag) => scene.FirstOrDefault (gameObject => gameObject.tag == tag);

		// A name, or a path a/b/c whose last part is the object's name and the others its parents'.
		public static GameObject Find (string name)
		{
			var path = name.Split ('/');
			return scene.FirstOrDefault (gameObject => {
				var transform = gameObject.transform;
				for (int i = path.Length - 1; i >= 0; i--, transform = transform.parent)
					if (transform == null || transform.gameObject.name != path [i])
						return false;
				return true;
			});
		}

		// Calls the method on each script of the object that has it.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				script.call (methodName, value);
		}

		internal GameObject copy ()
		{
			var copy = new GameObject (name) { tag = tag };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Where (component => !(component is Transform))) {
				var copied = component.copy ();
				copied.gameObject = copy;
				copy.components.Add (copied);
			}
			foreach (var child in transform.children)
				child.gameObject.copy ().transform.SetParent (copy.transform);
			return copy;
		}

		internal void remove ()
		{
			foreach (var child in transform.children.ToList ())
				child.gameObject.remove ();
			destroyed = true;
			scene.Remove (this);
			transform.SetParent (null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal virtual Component copy () => (Component)MemberwiseClone ();
	}

	// Enumerates its children, as Unity's does.
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

		public Transform parent {
			get => parentTransform;
			set => SetParent (value);
		}

		public void SetParent (Transform parent)
		{
			parentTransform?.children.Remove (this);
			parentTransform = parent;
			parent?.children.Add (this);
		}

		public IEnumerator GetEnumerator () => children.GetEnumerator ();
	}

	public class RectTransform : Transform
	{
	}

	public class MonoBehaviour : Component
	{
		class Routine
		{
			internal MonoBehaviour script;
			internal IEnumerator steps;
			internal float resumeAt;
		}

		static List<Routine> routines = new List<Routine> ();
		static float time;
		bool started;

		// Runs the coroutine up to its first yield, then on in the first frame after its wait is over.
		public void StartCoroutine (IEnumerator routine) => resume (new Routine { script = this, steps = routine });

		static void resume (Routine routine) => log (() => {
			routines.Remove (routine);
			if (routine.steps.MoveNext ()) {
				routine.resumeAt = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add (routine);
			}
		});

		// Unity prints an exception from a script's call and goes on with the frame.
		static void log (Action call)
		{
			try {
				call ();
			} catch (Exception e) {
				Console.Error.WriteLine (e);
			}
		}

		internal void call (string method, object value) => log (() => {
			var found = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			found?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, found.GetParameters ().Length == 0 ? null : new[] { value }, null);
		});

		// Stand-in only: one frame of the player. Start runs once before a script's first Update.
		public static void RunFrame (float deltaTime, bool mouseButtonDown)
		{
			time += deltaTime;
			Time.deltaTime = deltaTime;
			Input.mouseButtonDown = mouseButtonDown;
			var scripts = GameObject.scene.SelectMany (gameObject => gameObject.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var script in scripts.Where (script => !script.started)) {
				script.started = true;
				script.call ("Start", null);
			}
			foreach (var script in scripts.Where (script => script.gameObject))
				script.call ("Update", null);
			foreach (var routine in routines.ToList ())
				if (routine.script.gameObject && routine.resumeAt <= time)
					resume (routine);
			Input.mouseButtonDown = false;
		}

		// Stand-in only: empties the scene before the next one is built.
		public static void ClearScene ()
		{
			GameObject.scene.Clear ();
			routines.Clear ();
			time = 0;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseButtonDown;

		public static bool GetMouseButtonDown (int button) => button == 0 && mouseButtonDown;
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path) => assets.GetValueOrDefault (path);

		// Stand-in only: what the project's asset files hold. A prefab is an object kept out of the scene.
		public static void Add (string path, GameObject prefab)
		{
			GameObject.scene.Remove (prefab);
			assets [path] = prefab;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true;
	}

	public class Canvas : Component
	{
		public bool enabled = true;
	}
}
