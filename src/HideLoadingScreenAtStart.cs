/*
 * Hides the loading screen when its scene starts.
 */
using UnityEngine;

public class HideLoadingScreenAtStart : MonoBehaviour {
	private void Start() {
		LoadingScreen.HideLoadingScreen();
	}
}
