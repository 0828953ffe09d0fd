// Stand-in for the Google Analytics plugin: prints each event and keeps it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	// Stand-in record of the events logged.
	public static readonly List<string> received = new List<string>();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		string line = eventCategory + " " + eventAction + " " + eventLabel + " " + value;
		Debug.Log("Analytics: " + line);
		received.Add(line);
	}
}
