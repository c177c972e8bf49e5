// Stand-in for the LeadBolt ad SDK: no ad is shown; the request is printed.
using UnityEngine;

public class LeadBoltAppFireworkWrapper
{
	static readonly LeadBoltAppFireworkWrapper instance = new LeadBoltAppFireworkWrapper();

	public static LeadBoltAppFireworkWrapper Instance() { return instance; }

	public void LoadAd() { Debug.Log("LeadBolt: ad requested"); }
}
