// Stands in for the platform SDK manager: SDK event points (analytics, a log line each) and the
// sign-in/payment connector (quicksdk.QuickSDK).
using UnityEngine;

public class PlatformSdkManager
{
	public static PlatformSdkManager Instance = new PlatformSdkManager();

	public quicksdk.QuickSDK Connector = new quicksdk.QuickSDK();

	public void SDKEventPoint(string name)
	{
		Debug.Log("SDK event: " + name);
	}
}
