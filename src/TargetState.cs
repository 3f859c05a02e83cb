/// <summary>
/// Locked comes first, so a new GameTarget starts locked.
/// </summary>
public enum TargetState
{
    Locked,
    Unlocked,
    Completed
}
