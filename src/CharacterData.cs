using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CharacterData
{
	public string name;
	public string NAME;
	public Sprite image;
	public Sprite headSprite;
	/// <summary>
	/// One minigame scene and one bundle a level.
	/// </summary>
	public string[] mgName;
	public string[] bundleName;
	public List<LevelProgress> levelProgress = new List<LevelProgress>();
	/// <summary>
	/// The index of the character's current level.
	/// </summary>
	public int gamesCompleted;
	public List<BannedMarker> bannedMarkers = new List<BannedMarker>();

	public bool IsGamesCompleted
	{
		get { return gamesCompleted >= mgName.Length; }
	}

	/// <summary>
	/// Copies the saved flags onto the levels by index, where saved has that level.
	/// </summary>
	public void LoadLevelProgress(List<LevelProgress> saved)
	{
		for (int i = 0; i < levelProgress.Count && i < saved.Count; i++)
		{
			levelProgress[i].isFinishMiniGame = saved[i].isFinishMiniGame;
			levelProgress[i].isFinishARScene = saved[i].isFinishARScene;
		}
	}

	public void BanMarker(string markerName)
	{
		bannedMarkers.Add(new BannedMarker(markerName, DateTime.Now));
	}

	public void CompleteARScene(string arSceneName)
	{
		foreach (LevelProgress level in levelProgress.FindAll(x => x.ARSceneName == arSceneName))
		{
			level.isFinishARScene = true;
		}
	}
}
