// Stand-in of the game engine's core, which is not rebuilt here: only the members that the
// scripts call, enough for them to run. EngineLoop.RunFrame plays the engine's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other == null ? destroyed : ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Clone(original as GameObject, parent, original.name + "(Clone)") as T;
		}

		static GameObject Clone(GameObject source, Transform parent, string name)
		{
			GameObject copy = new GameObject(name);
			copy.tag = source.tag;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: fields that point at objects inside the source keep pointing
				// there, where Unity would point them at the matching copies.
				copy.Attach((Component) component.MemberwiseClone());
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform, child.name);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Unity destroys at the end of the frame; here the object is gone at once, so later
			// code in the same frame already sees it as null.
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyImmediate(child.gameObject);
				}
				go.components.ForEach(c => c.destroyed = true);
				go.transform.SetParent(null);
				GameObject.all.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		// No scene is ever unloaded here, so every object outlives a scene load.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		// As in the engine, typeof(RectTransform) among the components makes a UI object.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform) Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			all.Add(this);
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
			{
				AddComponent(type);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public Component AddComponent(Type type)
		{
			return Attach((Component) Activator.CreateInstance(type));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T) AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponents<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			T found = GetComponent<T>();
			return found != null || transform.parent is null ? found : transform.parent.gameObject.GetComponentInParent<T>();
		}

		public static GameObject Find(string name)
		{
			return all.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return all.Find(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>()
		{
			return gameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the routine to its first yield at once; EngineLoop.RunFrame resumes it.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			if (coroutine.Step())
			{
				EngineLoop.routines.Add(coroutine);
			}
			return coroutine;
		}

		// Calls a message method such as Awake, Start or Update, private ones too.
		internal void Call(string message)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (method != null)
				{
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		AsyncOperation waiting;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		// Runs to the next yield: a nested routine runs inside it, an async request is waited
		// for. False once the routine has ended or its owner is destroyed.
		internal bool Step()
		{
			// Only destruction of the owner stops a routine here; Unity also stops it when the
			// owner's object is deactivated.
			if (owner == null)
			{
				return false;
			}
			if (waiting != null && !waiting.isDone)
			{
				return true;
			}
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
				}
				else if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
				}
				else
				{
					waiting = top.Current as AsyncOperation;
					return true;
				}
			}
			return false;
		}
	}

	public static class EngineLoop
	{
		internal static readonly List<Coroutine> routines = new List<Coroutine>();

		// One frame: Start before a behaviour's first Update, then Update on active, enabled
		// behaviours, then the coroutines resume. True while coroutines are still running.
		public static bool RunFrame(float deltaTime)
		{
			Coroutine[] waiting = routines.ToArray();
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			MonoBehaviour[] behaviours = GameObject.all.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Live(b)))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Live(b)))
			{
				behaviour.Call("Update");
			}
			foreach (Coroutine routine in waiting.Where(r => !r.Step()))
			{
				routines.Remove(routine);
			}
			return routines.Count > 0;
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		// Destroys every object and stops every coroutine, leaving an empty world.
		public static void Clear()
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				Object.DestroyImmediate(go);
			}
			routines.Clear();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
		}

		// Keeps the local position, rotation and scale.
		public void SetParent(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			parentTransform?.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 scale = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Camera : Behaviour
	{
		public float aspect = 1;

		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	public class Renderer : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}
	}

	public class Sprite : Object
	{
	}

	public static class Time
	{
		public static float deltaTime;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Directory.GetCurrentDirectory();
		public static string streamingAssetsPath = Path.Combine(persistentDataPath, "StreamingAssets");
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return random.Next(minInclusive, maxExclusive);
		}
	}

	// No art ships here: every asset asked for is a blank object named after it.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			T asset = new T { name = path };
			GameObject.all.Remove(asset as GameObject);
			return asset;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return new ResourceRequest { asset = Load<Object>(path) };
		}
	}

	// Done on the frame after the one it was asked for in.
	public class AsyncOperation
	{
		readonly int doneFrame = Time.frameCount + 1;

		public bool isDone
		{
			get { return Time.frameCount >= doneFrame; }
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset;
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle;
	}

	public class AssetBundle : Object
	{
		static readonly List<AssetBundle> loaded = new List<AssetBundle>();

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			// The file is never opened, so a missing bundle still loads here; in Unity the
			// request's assetBundle would be null.
			AssetBundle bundle = new AssetBundle { name = Path.GetFileName(path) };
			loaded.Add(bundle);
			return new AssetBundleCreateRequest { assetBundle = bundle };
		}

		public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles()
		{
			return loaded;
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
	}

	public class TextAreaAttribute : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
