// Stand-in for the Unity engine (namespace UnityEngine), not a rebuilt engine: it holds the
// scene's objects and runs their scripts frame by frame as Unity does (Awake, Start, Update,
// coroutines, messages, input, time), with no drawing and no sound output. Sounds, level loads
// and Quit are written to Engine.log, for the start program to print.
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

		/**Instantiate
		* Copies a GameObject with its components and their field values into the scene; the
		* copy's Awake runs at once.
		**/
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component part in source.components)
			{
				part.CopyTo(copy);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.SelectMany(thing => thing.components).OfType<T>().ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A new object is part of the scene, unless it is made by Engine.Prefab.
		/// </summary>
		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			if (inScene)
			{
				Engine.objects.Add(this);
			}
		}

		/// <summary>
		/// Adds a component without waking it: the scene's builder sets its fields, then the load
		/// wakes every component of the scene.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public Component GetComponent(string type)
		{
			return components.Find(part => part.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(part => part is T);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(thing => thing.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(thing => thing.tag == tag);
		}

		/**SendMessage
		* Calls the method of that name on every component that has one, with the value when it
		* takes a parameter.
		**/
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component part in components.ToArray())
			{
				received |= Call(part, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		internal static bool Call(Component part, string methodName, object value)
		{
			MethodInfo method = part.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return false;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			method.Invoke(part, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.GetComponent<Renderer>(); }
		}

		public AudioSource audio
		{
			get { return gameObject.GetComponent<AudioSource>(); }
		}

		public GUIText guiText
		{
			get { return gameObject.GetComponent<GUIText>(); }
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			owner.components.Add(copy);
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		Quaternion turn = Quaternion.identity;

		/// <summary>
		/// An assigned rotation is normalised, as in Unity.
		/// </summary>
		public Quaternion rotation
		{
			get { return turn; }
			set { turn = value.Normalised(); }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = turn * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>
		/// Each copy gets a material of its own, as renderer.material gives in Unity.
		/// </summary>
		internal override Component CopyTo(GameObject owner)
		{
			Renderer copy = (Renderer)base.CopyTo(owner);
			copy.material = new Material();
			copy.material.color = material.color;
			return copy;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class GUIText : Component
	{
		public string text = string.Empty;
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
			Engine.log.Add("sound " + clip.name);
		}
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		/// <summary>
		/// The camera of the object tagged MainCamera.
		/// </summary>
		public static Camera mainCamera
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}

		/**ScreenPointToRay
		* Perspective: from the camera's position through the pixel, turned by its rotation.
		**/
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float across = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
			float up = (2 * position.y / Screen.height - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(across, up, 1));
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/**Raycast
		* Finds the nearest box collider of the scene that the ray hits, each box turned with its
		* object.
		**/
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject thing in Engine.objects)
			{
				BoxCollider box = thing.GetComponent<BoxCollider>();
				if (box == null)
				{
					continue;
				}
				Quaternion back = thing.transform.rotation.Inverse();
				Vector3 from = back * (ray.origin - thing.transform.position) - box.center;
				Vector3 way = back * ray.direction;
				float enter = 0;
				float leave = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float near = (-box.size[axis] / 2 - from[axis]) / way[axis];
					float far = (box.size[axis] / 2 - from[axis]) / way[axis];
					enter = Math.Max(enter, Math.Min(near, far));
					leave = Math.Min(leave, Math.Max(near, far));
				}
				if (enter <= leave && enter < nearest)
				{
					nearest = enter;
					hitInfo.point = ray.origin + ray.direction * enter;
				}
			}
			return nearest < float.PositiveInfinity;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time
		{
			get { return (float)Engine.now; }
		}

		public static float timeSinceLevelLoad
		{
			get { return (float)(Engine.now - Engine.levelStart); }
		}

		public static float deltaTime
		{
			get { return Engine.step; }
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		static HashSet<string> up = new HashSet<string>();
		static bool[] buttonDown = new bool[3];
		static bool[] buttonUp = new bool[3];
		static float scroll;
		static GameObject entered;
		static GameObject pressed;

		/// <summary>
		/// The pointer starts at the screen's centre.
		/// </summary>
		public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		/// <summary>
		/// The object under the pointer, as the start program names it; mouse events go to it.
		/// </summary>
		public static GameObject pointed;

		public static bool GetKey(string name)
		{
			return held.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key.ToString().ToLower());
		}

		public static bool GetKeyUp(string name)
		{
			return up.Contains(name);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return buttonDown[button];
		}

		public static float GetAxis(string axisName)
		{
			if (axisName != "Mouse ScrollWheel")
			{
				throw new ArgumentException("Input axis " + axisName + " is not set up");
			}
			return scroll;
		}

		public static void Press(string name)
		{
			held.Add(name);
			down.Add(name);
		}

		public static void Release(string name)
		{
			held.Remove(name);
			up.Add(name);
		}

		public static void PressMouse(int button)
		{
			buttonDown[button] = true;
		}

		public static void ReleaseMouse(int button)
		{
			buttonUp[button] = true;
		}

		public static void Scroll(float delta)
		{
			scroll = delta;
		}

		/**SendMouseEvents
		* OnMouseExit and OnMouseEnter when the pointed object changes; OnMouseDown to it when the
		* left button goes down, OnMouseUp to the same object when it goes up.
		**/
		internal static void SendMouseEvents()
		{
			if (pointed != entered)
			{
				entered?.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
				entered = pointed;
				entered?.SendMessage("OnMouseEnter", null, SendMessageOptions.DontRequireReceiver);
			}
			if (buttonDown[0] && entered != null)
			{
				pressed = entered;
				pressed.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
			if (buttonUp[0] && pressed != null)
			{
				pressed.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
				pressed = null;
			}
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			Array.Clear(buttonDown);
			Array.Clear(buttonUp);
			scroll = 0;
		}

		internal static void Forget()
		{
			pointed = null;
			entered = null;
			pressed = null;
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		/// <summary>
		/// The int max is exclusive.
		/// </summary>
		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pending = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
			Engine.log.Add("quit");
		}
	}

	/**Engine
	* What Unity's player does and the scripts don't see: scenes by name, the frame loop and its
	* coroutines. The start program hands it the builders and runs the frames.
	**/
	public static class Engine
	{
		public static float step = 0.02f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> log = new List<string>();
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static double now;
		internal static double levelStart;
		internal static string pending;
		static int frame;
		static List<Routine> routines = new List<Routine>();

		class Routine
		{
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		/// <summary>
		/// An object outside the scene: it gets no Awake and no Update, only copies of it do.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, false);
		}

		/**Load
		* Clears the scene, builds the named one with every field set, then wakes each component.
		**/
		public static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			Input.Forget();
			levelStart = now;
			log.Add("loaded " + name);
			scenes[name]();
			foreach (GameObject thing in objects.ToArray())
			{
				Awake(thing);
			}
		}

		internal static void Awake(GameObject thing)
		{
			foreach (Component part in thing.components.ToArray())
			{
				GameObject.Call(part, "Awake", null);
			}
		}

		/**Frame
		* One fixed step: mouse events, Start where due, Update, coroutines, then a level load that
		* was asked for.
		**/
		public static void Frame()
		{
			frame++;
			now += step;
			Input.SendMouseEvents();
			Component[] parts = objects.SelectMany(thing => thing.components).ToArray();
			foreach (Component part in parts)
			{
				if (!part.started)
				{
					part.started = true;
					GameObject.Call(part, "Start", null);
				}
			}
			foreach (Component part in parts)
			{
				GameObject.Call(part, "Update", null);
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.frame < frame && now + 1e-6 >= routine.resumeAt && !Advance(routine))
				{
					routines.Remove(routine);
				}
			}
			Input.EndFrame();
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>
		/// A coroutine runs to its first yield at once.
		/// </summary>
		internal static void StartCoroutine(IEnumerator body)
		{
			Routine routine = new Routine();
			routine.body = body;
			if (Advance(routine))
			{
				routines.Add(routine);
			}
		}

		static bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = now + (wait == null ? 0 : wait.seconds);
			routine.frame = frame;
			return true;
		}
	}
}
