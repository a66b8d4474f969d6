/// <summary>
/// An enum with a single value, ChampSeasonClear.
/// </summary>
public enum UnlockType
{
    ChampSeasonClear
}
