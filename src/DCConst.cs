/// <summary>
/// Fixed ids of the game's Google Play services.
/// </summary>
public static class DCConst {
    // Boards 0..3 are the Single difficulties Easy..Hell, 4 is the Champion total.
    static readonly string[] leaderIDs = {
        "leaderboard_single_easy",
        "leaderboard_single_normal",
        "leaderboard_single_hard",
        "leaderboard_single_hell",
        "leaderboard_champion_total"
    };

    /// <summary>
    /// The leaderboard id of board n, or an empty string outside 0..4.
    /// </summary>
    public static string GetLeaderID(int n) {
        if(n < 0 || n >= leaderIDs.Length)
            return string.Empty;
        return leaderIDs[n];
    }
}
