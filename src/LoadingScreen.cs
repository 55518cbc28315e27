/*
 * Hides, through a static handle, the loading screen that woke last.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	static LoadingScreen instance;

	void Awake()
	{
		instance = this;
	}

	public static void HideLoadingScreen()
	{
		instance.gameObject.SetActive(false);
	}
}
