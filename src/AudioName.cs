/*
 * Enumerates seventeen named audio cues, from Bg through Click, valued from zero.
 */
using UnityEngine;

public enum AudioName{
	Bg,
	SwitchItem,
	ArrowShoot,
	ArrowShootSlow,
	ArrowHitBull,
	ArrowHitBullEye,
	ArrowHitBalloon,
	LaGong,
	Win,
	Lose,
	Equip,
	Warning,
	AddCoins,
	Miss,
	Cheer,
	Sorry,
	Click,
	
}
