/*
 * Static utilities for reflection over fields and methods, renderer toggling, navmesh sampling and
 * small vector math.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;

public static class Helper
{
	public static string GetVariableName<T>(Expression<Func<T>> expr)
	{
		// Works only for member access lambdas: () => speed returns "speed", and any other body
		// throws on the cast.
		var body = (MemberExpression) expr.Body;
		return body.Member.Name;
	}

	public static void CheckForNullFields<T>(T component)
	{
		BindingFlags bindings = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		FieldInfo[] fields = component.GetType().GetFields(bindings);

		foreach (var f in fields)
		{
			object value = f.GetValue(component);
			// The Equals check also catches Unity objects that are unassigned or destroyed, which
			// compare equal to null while the reference itself is not null. The log message
			// assumes the component is a MonoBehaviour.
			if (value == null || value.Equals(null))
			{
				Debug.LogError(f.Name + " is null! GameObject: " + (component as MonoBehaviour).gameObject.name + ", Component type: " + component.GetType());
			}
		}
	}

	public static void DisableRendererOf(GameObject go)
	{
		// GetComponentsInChildren includes go itself and skips inactive children.
		Renderer[] childRenderers = go.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < childRenderers.Length; i++)
		{
			childRenderers[i].enabled = false;
		}
	}

	public static void EnableAllChildrenRenderers(GameObject parent)
	{
		Renderer[] childRenderers = parent.GetComponentsInChildren<Renderer>();
		if (childRenderers == null)
		{
			return;
		}

		for (int i = 0; i < childRenderers.Length; i++)
		{
			childRenderers[i].enabled = true;
		}
	}

	public static void DisableAllChildrenRenderers(GameObject parent)
	{
		Renderer[] childRenderers = parent.GetComponentsInChildren<Renderer>();
		if (childRenderers == null)
		{
			return;
		}

		for (int i = 0; i < childRenderers.Length; i++)
		{
			childRenderers[i].enabled = false;
		}
	}

	public static List<Action> GetActionsFromGOWithName(GameObject go, string methodName)
	{
		List<Action> result = new List<Action>();
		MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();

		for (int i = 0; i < mbs.Length; i++)
		{
			// Only public instance methods are considered; with throwOnBindFailure false,
			// CreateDelegate returns null for methods that take parameters or return values, and
			// those are skipped.
			var method = mbs[i].GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
			if (method == null)
			{
				continue;
			}

			var afterEffectAction = Delegate.CreateDelegate(typeof(Action), mbs[i], method, false) as Action;
			if (afterEffectAction != null)
			{
				result.Add(afterEffectAction);
			}
		}

		if (result.Count == 0)
		{
			Debug.LogWarning("I don't found any method with name \"" + methodName + "\" on gameobject " + go.name);
		}

		return result;
	}

	public static Vector3 GetNearestPos(Vector3 position)
	{
		NavMeshHit closestHit;

		// Searches 25 units around the position on every area; without a hit the input is returned
		// unchanged.
		if (NavMesh.SamplePosition(position, out closestHit, 25.0f, NavMesh.AllAreas))
		{
			return closestHit.position;
		}

		return position;
	}

	public static float GetRandomSign()
	{
		// The integer Range excludes 1, so it yields -1 or 0, and Sign maps 0 to 1: the result is
		// -1 or 1.
		return Mathf.Sign(UnityEngine.Random.Range(-1,1));
	}

	public static Vector3 Vector(float value)
	{
		return new Vector3(value, value, value);
	}
}
