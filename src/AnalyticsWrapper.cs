/*
 * Fans a few analytics events out to two services, Playtomic and Flurry. Each service only
 * receives events after its Initialize method has run and set its static flag. The flags are
 * static and never cleared, so each service is enabled once for the whole process, independently
 * of the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsWrapper
{
	static bool flurryInitialized = false;
	static bool playtomicInitialized = false;
	
	public static void InitializePlaytomic(int gameId, string gameGuid, string apiKey)
	{
		Playtomic.Initialize(gameId, gameGuid, apiKey);
		playtomicInitialized = true;
	}
	
	public static void InitializeFlurry(string apiKey)
	{
		FlurryBinding.startSession(apiKey);
		flurryInitialized = true;
	}
	
	public static void Custom(string group, string metric)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// Flurry gets the group as the event name and the metric under the key "1"; Playtomic
		// takes the metric and group directly.
		parameters.Add("1", metric);
	
		if (playtomicInitialized)
			Playtomic.Log.CustomMetric(metric, group);

		if (flurryInitialized)
			FlurryBinding.logEventWithParameters(group, parameters, false);
	}
	
	public static void View()
	{
		if (playtomicInitialized)
			Playtomic.Log.View();
		
		if (flurryInitialized)
			FlurryBinding.logEvent("View", false);
		
	}
	
	public static void Play()
	{
		if (playtomicInitialized)
			Playtomic.Log.Play();
		
		if (flurryInitialized)
			FlurryBinding.logEvent("Play", false);
	}
	
	public static void ForceSend()
	{
		if (playtomicInitialized)
			Playtomic.Log.ForceSend();
		
	}
}
