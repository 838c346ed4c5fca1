/*
 * Stand-in for the game engine, not the engine itself: the object model and the frame loop that
 * the scripts in src/ run on. Engine.Load builds a scene, Engine.Frame runs one frame of 1/60 s of
 * game time: Awake and Start once, then Update, the coroutines and OnGUI, for active objects only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		// Only when it and all its parents are active.
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active => activeInHierarchy;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Engine.Frame here, unlike Unity, which calls Awake inside
			// AddComponent on an active object.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag just gives an empty array here, unlike Unity, which throws.
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public enum Space { World }

	public class Transform : Component
	{
		/// <summary>
		/// A plain field that does not follow the parent's position, unlike Unity, where a child's
		/// world position moves with its parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 angles;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		// Read back as 0..360, as the engine does.
		public Vector3 eulerAngles
		{
			get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); }
			set { angles = value; }
		}

		static float Wrap(float angle)
		{
			return (angle % 360 + 360) % 360;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			// Matches only a direct child's exact name, unlike Unity's Find, which also takes a
			// path such as "a/b".
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public void Rotate(Vector3 eulers)
		{
			angles += eulers;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += translation;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		readonly Dictionary<string, Action> messages = new Dictionary<string, Action>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			Engine.Step(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.coroutines.RemoveAll(c => c.routine == routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Calls Awake, Start, Update or OnGUI when the script has it.
		internal void Send(string message)
		{
			if (!messages.TryGetValue(message, out Action call))
			{
				MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				messages[message] = call = method == null ? null : (Action)method.CreateDelegate(typeof(Action), this);
			}
			if (call == null)
				return;
			try
			{
				call();
			}
			catch (Exception e)
			{
				Engine.Error(e);
			}
		}
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static Action build;
		static bool reload;
		static long frame;

		public static bool quit { get; internal set; }
		internal static double time => frame / 60.0;

		// Starts a new run on the scene that build makes, and runs its first frame.
		public static void Load(Action scene)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			build = scene;
			frame = 0;
			quit = false;
			Input.NextFrame();
			Build();
			Frame();
		}

		internal static void LoadLevel()
		{
			reload = true;
		}

		static void Build()
		{
			reload = false;
			objects.Clear();
			coroutines.Clear();
			build();
		}

		public static void Press(KeyCode key)
		{
			Input.Press(key);
		}

		public static void Run(float seconds)
		{
			for (long n = (long)Math.Round(seconds * 60); n > 0 && !quit; n--)
				Frame();
		}

		public static void Frame()
		{
			Input.NextFrame();
			MonoBehaviour[] scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
			Send(scripts, b => !b.awoken, b => b.awoken = true, "Awake");
			Send(scripts, b => !b.started, b => b.started = true, "Start");
			Send(scripts, b => b.started, b => { }, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.resumeAt <= time + 1e-6 && coroutines.Contains(c))
					Step(c);
			}
			GUI.labels.Clear();
			Send(scripts, b => b.started, b => { }, "OnGUI");
			frame++;
			if (reload)
				Build();
		}

		static void Send(MonoBehaviour[] scripts, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark, string message)
		{
			foreach (MonoBehaviour b in scripts)
			{
				if (b.gameObject.activeInHierarchy && due(b))
				{
					mark(b);
					b.Send(message);
				}
			}
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				if (c.routine.MoveNext())
				{
					float wait = (c.routine.Current as WaitForSeconds)?.seconds ?? 0;
					c.resumeAt = time + Math.Max(wait, 1e-5);
					return;
				}
			}
			catch (Exception e)
			{
				Error(e);
			}
			coroutines.Remove(c);
		}

		// As in the engine, a script's exception is an error line and the frame goes on.
		internal static void Error(Exception e)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
		}
	}
}
