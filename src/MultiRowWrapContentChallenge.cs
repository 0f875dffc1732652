/// <summary>
/// The challenge level grid, laid out as the normal one.
/// </summary>
public class MultiRowWrapContentChallenge : MultiRowWrapContent
{
}
