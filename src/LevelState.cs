/// <summary>
/// Three states a level can be in: passed, current or locked.
/// </summary>
public enum LevelState
{
    Passed,
    Current,
    Locked,
}
