// Stand-in of the game engine's UI, events, scene loading and navigation modules, which are not
// rebuilt here: only the members that the scripts call. No scene is written, so a scene load is
// recorded and logged; the navmesh is the points that the caller adds, as none is baked here.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action calls;

		public void AddListener(Action call)
		{
			calls += call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}

	public class UnityEvent<T>
	{
		Action<T> calls;

		public void AddListener(Action<T> call)
		{
			calls += call;
		}

		public void Invoke(T arg)
		{
			calls?.Invoke(arg);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static Scene active;

		public static void LoadScene(string sceneName)
		{
			active.name = sceneName;
			Debug.Log("Scene loaded: " + sceneName);
		}

		public static Scene GetActiveScene()
		{
			return active;
		}
	}
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		static readonly List<Vector3> points = new List<Vector3>();

		public static void AddPoint(Vector3 point)
		{
			points.Add(point);
		}

		// The nearest point within maxDistance; false where there is none.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit();
			bool found = false;
			foreach (Vector3 point in points)
			{
				if (Vector3.Distance(point, sourcePosition) <= maxDistance)
				{
					maxDistance = Vector3.Distance(point, sourcePosition);
					hit.position = point;
					found = true;
				}
			}
			return found;
		}
	}
}

// The scripts name these two only in using lines; a namespace needs a type to be seen from
// another assembly.
namespace UnityEngine.Networking
{
	internal class Placeholder
	{
	}
}

namespace UnityEditor
{
	internal class Placeholder
	{
	}
}
