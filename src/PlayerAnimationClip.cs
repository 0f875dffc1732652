/*
 * A static field records one of four named player animation clips, shared by all code.
 */
using UnityEngine;

public class PlayerAnimationClip
{
	public static Name name;
	public enum Name{
		huxi,lagong,shejianposs,shejian
	}
}
