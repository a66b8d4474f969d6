/*
 * A one-shot component chains two GooglePlayManager calls: it submits a score, and only if that
 * succeeds it loads the leaderboards. Each static event is hooked just before its call and
 * unhooked in its handler. NewGPSubmitScoreHandler has to set board, the id and the callback
 * before SubmitScore is called. Finish reports the result and destroys the host object, so each
 * instance serves a single submission.
 */
using UnityEngine;

/// <summary>
/// Submits one score to a leaderboard, then loads that board and calls back (board, leaderboard),
/// or (board, null) when either step fails. Removes itself afterwards.
/// </summary>
public class GPSubmitScoreListHandler : MonoBehaviour {
    public int board;
    public string leaderboardID;
    public System.Action<int, GPLeaderBoard> receiveLeaderboard;

    public void SubmitScore(long score) {
        // Hooking before the call means the handler is in place even if the event fires during
        // SubmitScoreById.
        GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
        GooglePlayManager.instance.SubmitScoreById(leaderboardID, score);
    }

    void OnScoreSubmited(GP_LeaderboardResult result) {
        // Unhooking first keeps later submissions' events from reaching this handler once it has
        // finished.
        GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
        if(!result.IsSucceeded) {
            Finish(null);
            return;
        }
        GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderboardsLoaded;
        GooglePlayManager.instance.LoadLeaderBoards();
    }

    void OnLeaderboardsLoaded(GooglePlayResult result) {
        GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderboardsLoaded;
        Finish(result.IsSucceeded ? GooglePlayManager.instance.GetLeaderBoard(leaderboardID) : null);
    }

    void Finish(GPLeaderBoard leaderboard) {
        if(receiveLeaderboard != null)
            receiveLeaderboard(board, leaderboard);
        KillThis();
    }

    public static GPSubmitScoreListHandler NewGPSubmitScoreHandler(int _board, System.Action<int, GPLeaderBoard> _receiveLeaderboard) {
        GameObject obj = new GameObject("GPSubmitScoreListHandler");
        GPSubmitScoreListHandler sh = obj.AddComponent<GPSubmitScoreListHandler>();
        sh.board = _board;
        // The leaderboard id comes from the board number, and the number itself goes back to the
        // callback unchanged.
        sh.leaderboardID = DCConst.GetLeaderID(_board);
        sh.receiveLeaderboard = _receiveLeaderboard;
        return sh;
    }

    void KillThis() {
        Destroy(this.gameObject);
    }
}
