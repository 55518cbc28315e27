/*
 * Holds per character the games completed, level flags and banned markers as a string, plus shared
 * counters, marked Serializable so it can be serialized whole.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveData
{
	/// <summary>
	/// Four field sets, one per CharacterNames value; a new character needs a set of its own here.
	/// </summary>
	public int jeGamesCompleted;
	public List<LevelProgress> jeLevelProgress = new List<LevelProgress>();
	public string jeBannedMarkers;
	public int emmaGamesCompleted;
	public List<LevelProgress> emmaLevelProgress = new List<LevelProgress>();
	public string emmaBannedMarkers;
	public int gazGamesCompleted;
	public List<LevelProgress> gazLevelProgress = new List<LevelProgress>();
	public string gazBannedMarkers;
	public int timGamesCompleted;
	public List<LevelProgress> timLevelProgress = new List<LevelProgress>();
	public string timBannedMarkers;

	public int sharedCount;
	public int commonScan;
	public int stickerCount;
	public ulong numOfScanningMarkers;

	public void CloneProgress(List<LevelProgress> from, List<LevelProgress> to)
	{
		to.Replace(from);
	}

	/// <summary>
	/// No analytics service is joined, so the counts go to the log.
	/// </summary>
	public void SendMetrics()
	{
		Debug.Log("Metrics: shared " + sharedCount + ", common scan " + commonScan + ", stickers " + stickerCount + ", markers scanned " + numOfScanningMarkers);
	}
}
