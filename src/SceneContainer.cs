using UnityEngine;

/// <summary>
/// Holds the AR scene shown on the marker.
/// </summary>
public class SceneContainer : MonoBehaviour
{
	public static SceneContainer Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ResetTransform()
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
}
