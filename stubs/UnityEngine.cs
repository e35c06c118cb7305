// Stand-in for the Unity 4 engine, the host program that can't run here: only the members the scripts
// in src/ call, and in Engine the frame loop that Unity runs, a screen that keeps what the GUI drew in
// the last frame and a speaker that keeps the clips played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject> ();		// The loaded scene's objects
		public static List<(string text, Rect rect, Color colour)> drawn = new List<(string, Rect, Color)> (); // What the GUI drew in the last frame
		public static List<string> played = new List<string> ();			// The clips played
		public static bool quit;											// Set by Application.Quit
		internal static bool clicked;										// A left click in this frame
		internal static float clickX, clickY;								// Where, in GUI coordinates
		static int frame;
		static List<(IEnumerator routine, int wake)> routines = new List<(IEnumerator, int)> ();

		public static void Load () // Starts a new scene, as loading one does
		{
			scene.Clear ();
			routines.Clear ();
			quit = false;
			Screen.lockCursor = false;
		}

		public static void Click (float x, float y) // A left click for the next frame; a locked cursor stays at the centre
		{
			clicked = true;
			clickX = Screen.lockCursor ? Screen.width / 2 : x;
			clickY = Screen.lockCursor ? Screen.height / 2 : y;
		}

		public static void Frame () // Start once, Update, the coroutines, then OnGUI
		{
			frame++;
			foreach (MonoBehaviour b in Behaviours ())
			{
				if (!b.started)
				{
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours ())
				Call (b, "Update");
			foreach (var c in routines.ToArray ())
			{
				if (frame >= c.wake)
				{
					routines.Remove (c);
					Run (c.routine);
				}
			}
			drawn.Clear ();
			foreach (MonoBehaviour b in Behaviours ())
				Call (b, "OnGUI");
			clicked = false;
		}

		static MonoBehaviour[] Behaviours () // The enabled behaviours of active objects
		{
			return scene.Where (o => o.active).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToArray ();
		}

		internal static object Call (object target, string method) // By name, private methods too, as Unity does
		{
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Run (IEnumerator routine) // To the next yield: null waits a frame, WaitForSeconds game time
		{
			if (routine.MoveNext ())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add ((routine, frame + (wait == null ? 1 : (int)Math.Round (wait.seconds / Time.deltaTime))));
			}
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public static GameObject Find (string name) // Active objects only
		{
			return Engine.scene.FirstOrDefault (o => o.active && o.name == name);
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () // This object's and its children's
		{
			return Engine.scene.Where (o => o.IsIn (this)).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		bool IsIn (GameObject root)
		{
			return this == root || transform.parent != null && transform.parent.gameObject.IsIn (root);
		}

		public void SendMessage (string method) // Calls the method of that name on each of its behaviours
		{
			foreach (Component c in components.ToArray ())
				Engine.Call (c, method);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer> ();

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (string methodName)
		{
			Engine.Run ((IEnumerator)Engine.Call (this, methodName));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3 (0, 0, 1);
		public Transform parent;
	}

	public class Collider : Behaviour
	{
	}

	public class CharacterController : Collider
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			Engine.played.Add (clip.name);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public const float deltaTime = 1f / 60;		// A fixed frame time
	}

	public static class Random
	{
		public static float value => System.Random.Shared.NextSingle ();
	}

	public static class Screen
	{
		public static bool lockCursor;
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Application
	{
		public static void Quit ()
		{
			Engine.quit = true;
		}
	}

	public static class Input
	{
		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && Engine.clicked;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) // Each Collider is a sphere of radius 0.5 round its object
		{
			hit = new RaycastHit ();
			float length = (float)Math.Sqrt (Dot (direction, direction));
			foreach (Collider c in Engine.scene.Where (o => o.active).SelectMany (o => o.components.OfType<Collider> ()))
			{
				Vector3 to = c.transform.position - origin;
				float along = Dot (to, direction) / length;		// How far along the ray it passes closest
				if (along >= 0 && along <= distance && Dot (to, to) - along * along <= 0.25f)
				{
					distance = along;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}

		static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color (0, 0, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);
		public static Color clear => new Color (0, 0, 0, 0);

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Font
	{
	}

	public class Texture2D
	{
	}

	public class GUISkin
	{
		public Font font;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI
	{
		public static int depth;
		public static GUISkin skin = new GUISkin ();

		public static bool Button (Rect position, string text, GUIStyle style = null) // True when this frame's click is on it
		{
			Label (position, text, style);
			return Engine.clicked && Engine.clickX >= position.x && Engine.clickX < position.x + position.width && Engine.clickY >= position.y && Engine.clickY < position.y + position.height;
		}

		public static void Label (Rect position, string text, GUIStyle style = null)
		{
			Engine.drawn.Add ((text, position, style == null ? Color.white : style.normal.textColor));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Color color;
	}
}
