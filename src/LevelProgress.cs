/*
 * Serializable per-level settings, asset names and completion flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelProgress {
	public bool ignoreMinigame;
	public bool isFinishMiniGame;
	public bool isFinishARScene;
	public string ARSceneName;
	public string textureBundleName;
	public string prefabBundleName;
	public List<string> AudioClipsList;
	public float sceneTime;
	public string metric;
	[TextArea]
	public string finalMessage;
	public PrefabLoadType prefabLoadType;

	public LevelProgress()
	{
	}

	public float GetProgress()
	{
		// The minigame and the AR scene count half each: only the AR scene finished gives 0.5, and
		// both give 1. With ignoreMinigame, the AR scene alone gives 1.
		float progress = 0;

		if (ignoreMinigame)
		{
			if (isFinishARScene)
				progress += 1;
		}
		else
		{
			if (isFinishMiniGame)
				progress += 0.5f;
			if (isFinishARScene)
				progress += 0.5f;
		}

		return progress;
	}

	public void Set(bool value)
	{
		isFinishMiniGame = value;
		isFinishARScene = value;
	}
}
