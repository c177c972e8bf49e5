// Stand-in for the ad networks' Android set-up: loading is printed; the package name and the more-apps
// page are plain placeholders.
using UnityEngine;

public static class AdNetworkID_Android
{
	public const string PACKAGE_NAME = "com.example.truckgame";
	public const string MORE_APPS_URL = "https://example.com/more-apps";

	public static void LoadAdNetworks() { Debug.Log("Ad networks loaded"); }
}
