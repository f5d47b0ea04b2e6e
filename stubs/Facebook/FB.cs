// Stand-in for the Facebook SDK (Facebook.Unity; the Facebook service is not on this machine):
// each app event is logged as one line with its name and values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			var values = parameters == null ? "" : string.Join(" ", parameters.Select(p => $"{p.Key}={p.Value}"));
			var sum = valueToSum.HasValue ? $" valueToSum={valueToSum}" : "";
			Debug.Log($"Facebook event: {logEvent}{sum} {values}");
		}
	}
}
