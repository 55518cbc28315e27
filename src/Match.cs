/*
 * Minigame variant holding a match table and the number of matches; Win and Lose defer to the
 * base.
 */
using System.Collections.Generic;
using UnityEngine;

public class Match : Minigame
{
	public Dictionary<int, string> matchTable;
	public int numberOfMatches = 1;

	protected override void Win()
	{
		base.Win();
	}

	protected override void Lose()
	{
		base.Lose();
	}
}
