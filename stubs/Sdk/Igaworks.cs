// Stands in for the Igaworks analytics plugin (IgaworksUnityAOS: Adbrix events, LiveOps pop-ups):
// each call records the event as a log line and returns.
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static class Adbrix
		{
			public static void firstTimeExperience(string name)
			{
				Debug.Log("Adbrix firstTimeExperience: " + name);
			}

			public static void retention(string name)
			{
				Debug.Log("Adbrix retention: " + name);
			}
		}

		public static class LiveOps
		{
			public static void showPopUp(string space)
			{
				Debug.Log("LiveOps showPopUp: " + space);
			}
		}
	}
}
