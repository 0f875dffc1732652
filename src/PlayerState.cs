/*
 * A static field holds the player's phase, which starts at Null.
 */
using UnityEngine;

public class PlayerState
{
	public enum State{
		Null, Prepare, Play, Over
	}
	public static State state = State.Null;
}
