// Stand-in for the GameAnalytics SDK (the GameAnalytics service is not on this machine), beside the
// plugin's own enum file in src/: Initialize, which Preload calls, only logs that it ran.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void Initialize()
		{
			Debug.Log("GameAnalytics: initialized");
		}
	}
}
