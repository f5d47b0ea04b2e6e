using Firebase.Analytics;
using Pelnelin;

/// <summary>
/// Sends the game's events to Firebase Analytics, each with the current level number.
/// </summary>
public class FirebaseSDKManager : UnitySingleton<FirebaseSDKManager>
{
    private const string LevelParameter = "level";

    public void SendLevelStart()
    {
        FirebaseAnalytics.LogEvent("level_start", LevelParameter, CustomSceneManager.CurrentLevelData.LevelNo);
    }

    public void SendInter()
    {
        FirebaseAnalytics.LogEvent("interstitial_shown", LevelParameter, CustomSceneManager.CurrentLevelData.LevelNo);
    }

    public void SendRewarded()
    {
        FirebaseAnalytics.LogEvent("rewarded_shown", LevelParameter, CustomSceneManager.CurrentLevelData.LevelNo);
    }
}
