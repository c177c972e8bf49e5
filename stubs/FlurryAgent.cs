// Stand-in for the Flurry analytics SDK: an event is printed instead of sent.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void logEvent(string eventName) { Debug.Log("Flurry event: " + eventName); }
}
