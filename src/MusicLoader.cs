/*
 * Loads the audio clips named by the current character's current level into clips, one request at
 * a time, and clears IsLoading when the list is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicLoader : MonoBehaviour
{
	public static MusicLoader Instance { get; private set; }

	public List<Object> clips = new List<Object>();

	public bool IsLoading { get; private set; } = true;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Loads the clips of the current character's current level.
	/// </summary>
	void Start()
	{
		CharacterData character = CharacterDataManager.CurrentCharacter;
		StartCoroutine(LoadClips(character.levelProgress[character.gamesCompleted].AudioClipsList));
	}

	IEnumerator LoadClips(List<string> clipNames)
	{
		foreach (string clipName in clipNames)
		{
			ResourceRequest request = Resources.LoadAsync(clipName);
			yield return request;
			clips.Add(request.asset);
		}
		// With an empty list this runs at once, inside Start, so IsLoading is false within the
		// first frame.
		IsLoading = false;
	}
}
