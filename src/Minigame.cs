/*
 * Base for minigames, with a pending, win or lose state and a set of option strings.
 */
using UnityEngine;

public class Minigame {
	public enum State
	{
		Pending,
		Win,
		Lose
	}

	private State _state = State.Pending;
	public State state
	{
		get
		{
			return _state;
		}
		set
		{
			// Setting the current state again returns early.
			if (value == _state)
			{
				return;
			}

			_state = value;
			switch (_state)
			{
				case State.Win:
					break;
				case State.Lose:
					break;
				default:
					break;
			}
		}
	}

	public string[] options;

	protected virtual void Win()
	{
	}

	protected virtual void Lose()
	{
	}
}
