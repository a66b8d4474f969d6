/// <summary>
/// Single mode difficulties. Constants rather than an enum, because GameData.currentDifficulty is
/// an int compared with 0..3 and switched on these labels.
/// </summary>
public static class DCDifficulty
{
    public const int Easy = 0;
    public const int Normal = 1;
    public const int Hard = 2;
    public const int Hell = 3;
}
