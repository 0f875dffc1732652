/// <summary>
/// Five window states, Hall through Dialoge, taking default values 0 to 4.
/// </summary>
public enum HallGameWindowState{
	Hall,
	LevelChoose,
	LevelChallenge,
	Shop,
	Dialoge,
}
