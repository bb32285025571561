// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics): CustomEvent prints the event
// and its values; nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string text = "UnityAnalytics.CustomEvent: " + customEventName;
			if (eventData != null)
				foreach (KeyValuePair<string, object> pair in eventData)
					text += " " + pair.Key + "=" + pair.Value;
			Debug.Log(text);
		}
	}
}
