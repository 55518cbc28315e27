using UnityEngine;
using UnityEngine.Events;
using Vuforia;

public class CustomTrackableEventHandler : DefaultTrackableEventHandler
{
	[System.NonSerialized]
	public GameObject loadedSceneWrapper;

	/// <summary>
	/// Runs Vuforia's default handling first, then notifies TrackedSceneWrapper of the found or
	/// lost marker.
	/// </summary>
	protected override void OnTrackingFound()
	{
		base.OnTrackingFound();
		TrackedSceneWrapper.instance.OnFound();
	}

	protected override void OnTrackingLost()
	{
		base.OnTrackingLost();
		TrackedSceneWrapper.instance.OnLost();
	}
}
