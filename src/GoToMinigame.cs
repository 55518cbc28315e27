/*
 * Loading step: waits two frames, then until MusicLoader finishes, then one more frame, and loads
 * the scene named by SetMinigameToLoad, which must be called before this component starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class GoToMinigame : MonoBehaviour
{
	/// <summary>
	/// Static, so the name set in one scene is still there after the switch.
	/// </summary>
	static string nextMinigameName;

	void Start()
	{
		StartCoroutine(UpdateSlider());
	}

	IEnumerator UpdateSlider()
	{
		yield return null;
		yield return null;
		while (MusicLoader.Instance.IsLoading)
		{
			yield return null;
		}
		yield return null;
		
		SceneManager.LoadScene(nextMinigameName);
	}

	public static void SetMinigameToLoad(string minigameName)
	{
		nextMinigameName = minigameName;
	}
}
