// Stand-in for Firebase Analytics (Firebase.Analytics; the Firebase service is not on this machine):
// each event is logged as one line with its name and values.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, int parameterValue)
		{
			Debug.Log($"Firebase event: {name} {parameterName}={parameterValue}");
		}
	}
}
