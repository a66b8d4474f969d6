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

    public static string GetLeaderID(int n) {
        return leaderIDs[n];
    }
}
