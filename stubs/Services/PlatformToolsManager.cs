// Stand-in for the device's native side: country from DEVICE_COUNTRY (default "US"), auto time and time zone
// from DEVICE_AUTO_TIME / DEVICE_AUTO_TIMEZONE ("0" = off), a UUID made once, no other app installed, pages recorded as opened.
using System;
using UnityEngine;

public class PlatformToolsManager
{
	public static PlatformToolsManager Instance = new PlatformToolsManager();

	private string mUUID;

	public string GetGDPRCountryCode() { return Environment.GetEnvironmentVariable("DEVICE_COUNTRY") ?? "US"; }
	public bool IsAutoTimeEnabled() { return Environment.GetEnvironmentVariable("DEVICE_AUTO_TIME") != "0"; }
	public bool IsAutoTimeZoneEnabled() { return Environment.GetEnvironmentVariable("DEVICE_AUTO_TIMEZONE") != "0"; }
	public bool IsAppInstalled(string package_name) { return false; }
	public void OpenDateSettings() { Application.OpenURL("settings://date"); }
	public void OpenMoregame() { Application.OpenURL("market://moregames"); }

	public string GetDeviceUUID()
	{
		if (mUUID == null)
			mUUID = Guid.NewGuid().ToString();
		return mUUID;
	}
}
