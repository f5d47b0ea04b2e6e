using System.Collections.Generic;
using Facebook.Unity;
using Pelnelin;

/// <summary>
/// Sends the game's app events to the Facebook SDK, each with a level number.
/// </summary>
public class FacebookSDKManager : UnitySingleton<FacebookSDKManager>
{
    private const string LevelParameter = "fb_level";

    public static void SendLevelStart()
    {
        LogLevelEvent("level_start", CustomSceneManager.CurrentLevelData.LevelNo);
    }

    public static void SendInter()
    {
        LogLevelEvent("interstitial_shown", CustomSceneManager.CurrentLevelData.LevelNo);
    }

    public static void SendRewarded()
    {
        LogLevelEvent("rewarded_shown", CustomSceneManager.CurrentLevelData.LevelNo);
    }

    /// <summary>
    /// Facebook's standard "level achieved" event.
    /// </summary>
    public static void TrackLevel(int levelNo)
    {
        LogLevelEvent("fb_mobile_level_achieved", levelNo);
    }

    private static void LogLevelEvent(string eventName, int levelNo)
    {
        FB.LogAppEvent(eventName, null, new Dictionary<string, object> { { LevelParameter, levelNo } });
    }
}
