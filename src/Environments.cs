/// <summary>
/// The worlds by index: world 0 is the corner shop, world 1 the fruit shop. World 2 is still closed.
/// </summary>
public enum Environments
{
    Baghali,
    MiveForooshi,
}
