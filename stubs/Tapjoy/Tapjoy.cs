// Stand-in for the Tapjoy SDK (TapjoyUnity): keeps the user settings and events it is given; it has no offers, so no placement ever has content to show and nothing is ever paid.
using System;
using System.Collections.Generic;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnOffersResponse;
		public static event Action<string> OnOffersResponseFailure;
		public static event Action OnVideoComplete;
		public static event Action<string> OnVideoError;

		public static string UserId { get; private set; }
		public static int UserLevel { get; private set; }
		public static bool DebugEnabled { get; private set; }
		public static readonly Dictionary<int, string> UserCohortVariables = new Dictionary<int, string>();
		/// <summary>Each tracked event as "category/name/parameter1/parameter2/value".</summary>
		public static readonly List<string> TrackedEvents = new List<string>();

		public static void SetUserID(string userId) { UserId = userId; }
		public static void SetUserLevel(int level) { UserLevel = level; }
		public static void SetDebugEnabled(bool enabled) { DebugEnabled = enabled; }
		public static void SetUserCohortVariable(int index, string value) { UserCohortVariables[index] = value; }

		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
		{
			TrackedEvents.Add(category + "/" + name + "/" + parameter1 + "/" + parameter2 + "/" + value);
		}
	}

	/// <summary>A placement: a request always succeeds with no content, so it is never ready and never shown.</summary>
	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;

		readonly string name;

		TJPlacement(string name) { this.name = name; }

		public static TJPlacement CreatePlacement(string name) { return new TJPlacement(name); }

		public string GetName() { return name; }

		public void RequestContent()
		{
			if (OnRequestSuccess != null) OnRequestSuccess(this);
		}

		public bool IsContentAvailable() { return false; }
		public bool IsContentReady() { return false; }

		/// <summary>There is no content, so nothing is shown.</summary>
		public void ShowContent() { }
	}

	public class TJActionRequest
	{
		public string requestID;
		public string token;
		public bool IsCompleted { get; private set; }

		public void Completed() { IsCompleted = true; }
	}
}

namespace FiveRocksUnity
{
	/// <summary>Stand-in for FiveRocks analytics: events are handed to the Tapjoy stand-in's record.</summary>
	public static class FiveRocks
	{
		public static void TrackEvent(string category, string name, string parameter1 = null, string parameter2 = null, long value = 0)
		{
			TapjoyUnity.Tapjoy.TrackEvent(category, name, parameter1, parameter2, value);
		}
	}
}
