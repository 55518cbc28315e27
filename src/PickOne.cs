/*
 * Minigame variant that stores its correct option; Win and Lose defer to the base.
 */
using UnityEngine;

public class PickOne : Minigame
{
	public string correctOption;

	protected override void Win()
	{
		base.Win();
	}

	protected override void Lose()
	{
		base.Lose();
	}
}
