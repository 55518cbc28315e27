using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs queued actions on the next Update.
/// </summary>
public class QueueActions : MonoBehaviour
{
	static readonly Queue<Action> actions = new Queue<Action>();

	public static void Enqueue(Action action)
	{
		actions.Enqueue(action);
	}

	void Update()
	{
		while (actions.Count > 0)
		{
			actions.Dequeue()();
		}
	}
}
