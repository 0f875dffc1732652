/// <summary>
/// Null is 0, a target that stands still.
/// </summary>
public enum RotateStyle
{
	Null,
	Horizontal,
	Circle,
	Virtical
}
