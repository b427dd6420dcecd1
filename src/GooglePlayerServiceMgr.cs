/*
 * On start, sets up Google Play Games as Unity's Social platform and signs the user in. Static
 * score reporting and the leaderboard UI both go through Social, and the success flags of sign-in
 * and reporting are ignored.
 */
using UnityEngine;
using GooglePlayGames;

public class GooglePlayerServiceMgr : MonoBehaviour
{
    void Start()
    {
        // Activate the Google Play Games platform
        PlayGamesPlatform.InitializeInstance(new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform.Activate();

        SignIn();
    }

    void SignIn()
    {
        Social.localUser.Authenticate((bool success) => { });
    }

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) => { });

    }

    public void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }

}
