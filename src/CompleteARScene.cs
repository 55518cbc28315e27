/*
 * Reacts to the end of an AR scene's animation cycle according to LocalARScenesController's scene
 * type. For usual levels, Trophy bans the scanned marker, marks the scene complete, saves and
 * offers the minigame; for the other listed types it only records a metrics clip. The clip is
 * recorded only during the first cycle, because Restart sets isFirstCycleCompleted before queueing
 * a rebuild of the scene prefab.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class CompleteARScene : MonoBehaviour
{
	public static CompleteARScene Instance;

	float timeInterval;
	float startTime;
	bool isTimeRun;
	public bool isFirstCycleCompleted;
	public UnityEvent FirstCycleCompleted;

	void Start()
	{
		isFirstCycleCompleted = false;
		Instance = this;
	}

	public bool IsFinalPopupNeeded()
	{
		// Only Usual and Prize levels ask for the final popup.
		switch (LocalARScenesController.sceneType)
		{
			case SceneType.Usual:
				return true;
			case SceneType.Prize:
				return true;
			case SceneType.Sticker:
				return false;
			case SceneType.Custom:
				return false;
			case SceneType.Secret:
				return false;
			case SceneType.SyrirelAd:
				return false;
			default:
				Debug.LogError("Unexpected Level!");
				return false;
		}
	}

	public void Trophy()
	{
		switch (LocalARScenesController.sceneType)
		{
			case SceneType.Usual:
				TrophyOnUsualLevel();
				break;
			case SceneType.Prize:
				TrophyOnBonusLevel();
				break;
			case SceneType.Custom:
				TrophyOnBonusLevel();
				break;
			case SceneType.Secret:
				TrophyOnBonusLevel();
				break;
			case SceneType.Sticker:
				TrophyOnBonusLevel();
				break;
			case SceneType.SyrirelAd:
				TrophyOnBonusLevel();
				break;
			default:
				Debug.LogError("Unexpected Level!");
				break;
		}
	}

	public void Restart()
	{
		RestartAnim();
	}

	public void TrophyOnUsualLevel()
	{
		// A null or empty marker name leaves the ban list unchanged.
		if (LocalARScenesController.instance.lastMarkerName != null && LocalARScenesController.instance.lastMarkerName != String.Empty) {
			LocalARScenesController.instance.CurrentCharacter.BanMarker(LocalARScenesController.instance.lastMarkerName);
		}

		LocalARScenesController.instance.CurrentCharacter.CompleteARScene(LocalARScenesController.instance.Level.ARSceneName);
		// Save follows the ban and the completion, so both reach the file.
		CharacterDataManager.instance.Save();
		if (!isFirstCycleCompleted)
		{
			AddMetricClip();
		}
		LocalARScenesController.instance.TryToShowMinigameButton();
	}

	public void TrophyOnBonusLevel()
	{
		if (!isFirstCycleCompleted)
		{
			AddMetricClip();
		}
	}

	void RestartAnim()
	{
		isFirstCycleCompleted = true;
		// Deferred through QueueActions; if no marker has been found yet, the action does nothing.
		QueueActions.Enqueue(() =>
		{
			if (LocalARScenesController.instance.CurrentARTrackableEventHandler == null)
			{
				return;
			}

			// The old scene object is destroyed at once, the container's transform is reset, and a
			// fresh prefab is built under it.
			DestroyImmediate(LocalARScenesController.instance.CurrentARTrackableEventHandler.sceneGameObject);
			SceneContainer.Instance.ResetTransform();
			LocalARScenesController.instance.CurrentARTrackableEventHandler.CreateCurrentScenePrefab();
			Debug.Log("ANIMATION RESTART");
		});
	}

	void AddMetricClip()
	{
		// A failure while recording the clip is logged as a warning and does not stop the trophy
		// flow.
		try
		{
			Debug.Log(" *** Metrics: Add Clip with name " + LocalARScenesController.instance.Level.metric);
			CharacterDataManager.metrics.AddClip(LocalARScenesController.instance.Level.metric);
		}
		catch (Exception)
		{
			Debug.LogWarning("Error occured while AddClip");
		}
	}
}
