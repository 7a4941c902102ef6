using UnityEngine;

/// <summary>
/// The device facts the login request carries.
/// </summary>
public class MobileInfo
{
	/// <summary>
	/// The operating system name and version.
	/// </summary>
	public static string GetMoblieSystem
	{
		get { return SystemInfo.operatingSystem; }
	}

	/// <summary>
	/// The device's advertising id; the unique device id stands for it.
	/// </summary>
	public static string GetMoblieIDFA
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}
}
