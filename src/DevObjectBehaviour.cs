/*
 * Removes its own GameObject as soon as the component wakes.
 */
using UnityEngine;

public class DevObjectBehaviour : MonoBehaviour
{
	private void Awake()
	{
		Destroy(gameObject);
	}
}
