// Stand-in for the Google Analytics v4 plugin (not here): nothing is sent; events are kept in
// order so a host can read them.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4
{
	static GoogleAnalyticsV4 single;
	/// <summary>Logged events as "category/action/label/value".</summary>
	public readonly List<string> events = new List<string>();

	static GoogleAnalyticsV4()
	{
		EngineHost.Resetting += () => single = null;
	}

	public static GoogleAnalyticsV4 instance
	{
		get
		{
			if (single == null)
				single = new GoogleAnalyticsV4();
			return single;
		}
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		events.Add(eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}
}
