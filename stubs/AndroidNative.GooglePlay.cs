// Stand-in for Stan's Android Native plugin, Google Play Games part: sign-in that succeeds (unless a test refused
// it), achievements kept per id, leaderboards that keep the best submitted score of each player per board and rank
// them. The signed-in player is "me". Sign-in, score submits and board loads answer on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GPBoardTimeSpan { ALL_TIME }

public enum GPCollectionType { GLOBAL }

public class GooglePlayResult
{
    public readonly bool IsSucceeded;

    public GooglePlayResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }
}

public class GP_LeaderboardResult : GooglePlayResult
{
    public GP_LeaderboardResult(bool isSucceeded) : base(isSucceeded) { }
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public class GooglePlayerTemplate
{
    public string playerId;
    public string name;
}

public class GPScore
{
    public int rank;
    public long score;
    public string playerId;
}

public class GPLeaderBoard
{
    public readonly string id;
    readonly List<GPScore> scores = new List<GPScore>();

    public GPLeaderBoard(string id)
    {
        this.id = id;
    }

    // Keeps the player's best score, then ranks everyone from the highest score (1) down.
    internal void Submit(string playerId, long score)
    {
        GPScore entry = scores.Find(s => s.playerId == playerId);
        if (entry == null) scores.Add(new GPScore { playerId = playerId, score = score });
        else if (score > entry.score) entry.score = score;
        else return;
        List<GPScore> ordered = new List<GPScore>(scores);
        ordered.Sort((a, b) => b.score != a.score ? b.score.CompareTo(a.score) : scores.IndexOf(a).CompareTo(scores.IndexOf(b)));
        for (int i = 0; i < ordered.Count; i++) ordered[i].rank = i + 1;
    }

    /// <summary>
    /// span and collection are ignored here, since the stub keeps one all-time global list per
    /// board. The plugin picks the score from the list for that time span and collection.
    /// </summary>
    public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
    {
        return scores.Find(s => s.rank == rank);
    }

    /// <summary>
    /// As in GetScore, span and collection are ignored, and the current player is always the fixed
    /// id "me".
    /// </summary>
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
    {
        return scores.Find(s => s.playerId == GooglePlayManager.CurrentPlayerId);
    }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    GPConnectionState current = GPConnectionState.STATE_DISCONNECTED;
    bool refuseSignIn;

    public static GPConnectionState state { get { return instance.current; } }

    public void connect()
    {
        if (current == GPConnectionState.STATE_CONNECTED) return;
        current = GPConnectionState.STATE_CONNECTING;
        NativeBridge.Later(() =>
        {
            current = refuseSignIn ? GPConnectionState.STATE_DISCONNECTED : GPConnectionState.STATE_CONNECTED;
            Debug.Log("Google Play: " + current);
            if (ActionConnectionResultReceived != null)
                ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = current == GPConnectionState.STATE_CONNECTED });
        });
    }

    // Test-only: signs out; with refuseSignIn, connecting fails until the engine is reset.
    public void TestDisconnect(bool refuseSignIn)
    {
        current = GPConnectionState.STATE_DISCONNECTED;
        this.refuseSignIn = refuseSignIn;
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public const string CurrentPlayerId = "me";

    public static Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static Action<GooglePlayResult> ActionLeaderboardsLoaded;

    public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
    public readonly HashSet<string> unlockedAchievements = new HashSet<string>();
    readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
    readonly Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();
    bool boardsLoaded;

    public GooglePlayManager()
    {
        players[CurrentPlayerId] = new GooglePlayerTemplate { playerId = CurrentPlayerId, name = "Player" };
    }

    static bool Connected { get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; } }

    public GooglePlayerTemplate GetPlayerById(string playerId)
    {
        GooglePlayerTemplate player;
        return players.TryGetValue(playerId, out player) ? player : null;
    }

    public void IncrementAchievementById(string achievementId, int steps)
    {
        if (!Connected) return;
        int current;
        achievementSteps.TryGetValue(achievementId, out current);
        achievementSteps[achievementId] = current + steps;
        Debug.Log("Google Play: achievement " + achievementId + " +" + steps);
    }

    public void UnlockAchievementById(string achievementId)
    {
        if (!Connected) return;
        unlockedAchievements.Add(achievementId);
        Debug.Log("Google Play: achievement " + achievementId + " unlocked");
    }

    /// <summary>
    /// Only logs the local count and sends no answer. The plugin fetches the player's achievements
    /// from Google Play.
    /// </summary>
    public void LoadAchievements()
    {
        Debug.Log("Google Play: " + unlockedAchievements.Count + " achievements unlocked");
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        NativeBridge.Later(() =>
        {
            bool ok = Connected && !string.IsNullOrEmpty(leaderboardId);
            if (ok) AddScore(leaderboardId, CurrentPlayerId, score);
            Debug.Log("Google Play: score " + score + " to " + leaderboardId + (ok ? "" : " refused (not signed in)"));
            if (ActionScoreSubmited != null) ActionScoreSubmited(new GP_LeaderboardResult(ok));
        });
    }

    // Test-only: another player's score on a board.
    public void TestAddScore(string leaderboardId, string playerId, string playerName, long score)
    {
        players[playerId] = new GooglePlayerTemplate { playerId = playerId, name = playerName };
        AddScore(leaderboardId, playerId, score);
    }

    void AddScore(string leaderboardId, string playerId, long score)
    {
        GPLeaderBoard board;
        if (!boards.TryGetValue(leaderboardId, out board)) boards[leaderboardId] = board = new GPLeaderBoard(leaderboardId);
        board.Submit(playerId, score);
    }

    public void LoadLeaderBoards()
    {
        NativeBridge.Later(() =>
        {
            boardsLoaded = Connected;
            if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(new GooglePlayResult(boardsLoaded));
        });
    }

    // A loaded board, or null before LoadLeaderBoards or for a board nobody scored on.
    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        GPLeaderBoard board;
        return boardsLoaded && boards.TryGetValue(leaderboardId, out board) ? board : null;
    }

    /// <summary>
    /// Only logs here; the plugin opens Google Play Games' achievements screen.
    /// </summary>
    public void ShowAchievementsUI()
    {
        Debug.Log("Google Play: achievements view");
    }

    /// <summary>
    /// Only logs; the plugin opens the Play Games list of leaderboards.
    /// </summary>
    public void ShowLeaderBoardsUI()
    {
        Debug.Log("Google Play: leaderboards view");
    }

    /// <summary>
    /// Only logs; the plugin opens the Play Games screen for this one leaderboard.
    /// </summary>
    public void ShowLeaderBoardById(string leaderboardId)
    {
        Debug.Log("Google Play: leaderboard view " + leaderboardId);
    }
}
