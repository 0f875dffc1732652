/*
 * Static fields hold the game's current phase and an earlier phase, shared by all code.
 */
using UnityEngine;

public class GameState
{
	public enum State{
		Null, Prepare, NormalLevel, ChallengeLevel, Pause, GameOver,
		PassLevel, Tutorial
	}
	public static State state = State.Null;
	public static State preState;
}
