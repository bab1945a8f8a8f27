// Stand-in for the Unity engine: only the members the game's scripts call. Nothing is rendered and
// no frame loop runs; objects, components and the transform tree are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Reads the text asset Resources/<path>.* beside the program, or gives null when there is none.
		/// </summary>
		public static Object Load(string path)
		{
			// A missing Resources folder makes GetFiles throw here, whereas Unity's Resources.Load
			// gives null and reads built assets, not loose files.
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
			if(files.Length == 0)
			{
				return null;
			}
			return new TextAsset(File.ReadAllText(files[0])) { name = path };
		}

		public static void UnloadAsset(Object asset) {}

		public static void UnloadUnusedAssets() {}
	}

	public static class Application
	{
		/// <summary>
		/// This is the program's folder here, whereas Unity gives a per-user data folder.
		/// </summary>
		public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
	}

	public class GameObject : Object
	{
		private List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Adds the component and calls its Awake, as the engine does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Only Awake is called here, whereas Unity also calls OnEnable on an active object.
			MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(awake != null)
			{
				awake.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// The components of this object and of all below it, this object's first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			IEnumerable<T> found = components.OfType<T>();
			foreach(Transform child in transform.children)
			{
				found = found.Concat(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		private Transform mParent = null;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		/// <summary>
		/// Sums local positions only, whereas Unity also applies each parent's rotation and scale.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if(mParent != null)
				{
					mParent.children.Remove(this);
				}
				// The local position is kept as it is, whereas Unity's parent setter keeps the
				// world position instead.
				mParent = value;
				if(mParent != null)
				{
					mParent.children.Add(this);
				}
			}
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}
}
