using UnityEngine;

/// <summary>
/// Shows what is under it while a marker is tracked.
/// </summary>
public class TrackedSceneWrapper : MonoBehaviour
{
	public static TrackedSceneWrapper instance;

	void Awake()
	{
		instance = this;
	}

	public void OnFound()
	{
		Helper.EnableAllChildrenRenderers(gameObject);
	}

	public void OnLost()
	{
		Helper.DisableAllChildrenRenderers(gameObject);
	}
}
