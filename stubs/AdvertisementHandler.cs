// Stand-in for the ad service (not rebuilt): it keeps whether ads are on and prints the ad it would show.
using System;

public static class AdvertisementHandler
{
	static bool enabled = true;

	public static void DisableAds() { enabled = false; }
	public static void EnableAds() { enabled = true; }

	public static void ShowAds()
	{
		if (enabled) Console.WriteLine("ad: shown");
	}
}
