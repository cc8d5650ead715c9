/// <summary>
/// The salesmen, in the order of GameDesignData.SalesManDatas.
/// </summary>
public enum ESalesManTypes
{
    Gholam,
    Agha,
    Haji,
}
