/// <summary>
/// Selects moving, rotating or both; MoveAndRotate is 2, not a flag combination.
/// </summary>
public enum MoveType
{
    Move,
    Rotate,
    MoveAndRotate
}
