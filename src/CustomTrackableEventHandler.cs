using UnityEngine;
using UnityEngine.Events;
using Vuforia;

public class CustomTrackableEventHandler : DefaultTrackableEventHandler
{
	[System.NonSerialized]
	public GameObject loadedSceneWrapper;
	[System.NonSerialized]
	public GameObject sceneGameObject;

	/// <summary>
	/// Makes this marker the current one and creates its scene the first time, then runs
	/// Vuforia's default handling and notifies TrackedSceneWrapper of the found or lost marker.
	/// </summary>
	protected override void OnTrackingFound()
	{
		LocalARScenesController.instance.CurrentARTrackableEventHandler = this;
		LocalARScenesController.instance.lastMarkerName = name;
		if (sceneGameObject == null)
		{
			CreateCurrentScenePrefab();
		}
		base.OnTrackingFound();
		TrackedSceneWrapper.instance.OnFound();
	}

	protected override void OnTrackingLost()
	{
		base.OnTrackingLost();
		TrackedSceneWrapper.instance.OnLost();
	}

	/// <summary>
	/// Makes the current level's AR scene under the scene container.
	/// </summary>
	public void CreateCurrentScenePrefab()
	{
		GameObject prefab = Resources.Load<GameObject>(LocalARScenesController.instance.Level.ARSceneName);
		sceneGameObject = Instantiate(prefab, SceneContainer.Instance.transform);
	}
}
