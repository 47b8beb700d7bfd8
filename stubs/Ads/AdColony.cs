// Stand-in for the AdColony SDK (an ad service, not rebuilt here): the zones given to Configure have a
// video, and a video plays at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	private static readonly HashSet<string> zones = new HashSet<string>();
	public static Action<bool> OnVideoFinished;

	public static void Configure(string version, string appId, string[] zoneIds)
	{
		zones.UnionWith(zoneIds);
		Debug.Log("AdColony configured for " + appId);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zones.Contains(zoneId);
	}

	public static void ShowVideoAd(string zoneId)
	{
		Debug.Log("AdColony video played in " + zoneId);
		OnVideoFinished?.Invoke(true);
	}
}
