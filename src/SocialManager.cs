using UnityEngine;

/// <summary>
/// Loads and opens the Google Play achievements and leaderboards. Only the first instance is kept.
/// </summary>
public class SocialManager : MonoBehaviour {
    public static SocialManager Instance;

    void Awake() {
        if(Instance != null) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void LoadAchievement() {
        GooglePlayManager.instance.LoadAchievements();
    }

    public void LoadLeaderboard() {
        GooglePlayManager.instance.LoadLeaderBoards();
    }

    public void ShowAchievement() {
        GooglePlayManager.instance.ShowAchievementsUI();
    }

    public void ShowLeaderboard() {
        GooglePlayManager.instance.ShowLeaderBoardsUI();
    }

    public void ShowLeaderboard(string leaderboardID) {
        GooglePlayManager.instance.ShowLeaderBoardById(leaderboardID);
    }
}
