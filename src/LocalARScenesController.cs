using UnityEngine;

public class LocalARScenesController : MonoBehaviour
{
	public static LocalARScenesController instance;
	public static SceneType sceneType;

	public GameObject minigameButton;
	[System.NonSerialized]
	public string lastMarkerName;
	/// <summary>
	/// The handler of the marker found last.
	/// </summary>
	[System.NonSerialized]
	public CustomTrackableEventHandler CurrentARTrackableEventHandler;

	public CharacterData CurrentCharacter
	{
		get { return CharacterDataManager.CurrentCharacter; }
	}

	/// <summary>
	/// Secret and SyrirelAd scenes have a level of their own; the rest show the current
	/// character's current level.
	/// </summary>
	public LevelProgress Level
	{
		get
		{
			switch (sceneType)
			{
				case SceneType.Secret:
					return CharacterDataManager.GetSecretLevel();
				case SceneType.SyrirelAd:
					return CharacterDataManager.GetSyrirelLevel();
				default:
					return CurrentCharacter.levelProgress[CurrentCharacter.gamesCompleted];
			}
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void TryToShowMinigameButton()
	{
		if (!Level.ignoreMinigame && !Level.isFinishMiniGame)
		{
			minigameButton.SetActive(true);
		}
	}
}
