/// <summary>
/// Red is 0, the default for an unset BallType.
/// </summary>
public enum BallType
{
	Red,
	Yellow,
	Blue
}
