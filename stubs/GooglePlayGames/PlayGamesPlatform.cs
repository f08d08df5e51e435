// Stand-in for Google Play Games (PlayGamesPlatform, OnStateLoadedListener, TurnBasedMatch): there is no Play Games service here, so no one signs in and no cloud state loads.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly LocalUser user = new LocalUser();

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return instance; } }

		public ILocalUser localUser { get { return user; } }

		/// <summary>Makes Play Games the platform behind Social.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public void SignOut() { }

		public void LoadState(int slot, BasicApi.OnStateLoadedListener listener)
		{
			listener.OnStateLoaded(false, slot, null);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);
		byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
		void OnStateSaved(bool success, int slot);
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>A turn-based match; none is ever made here.</summary>
	public class TurnBasedMatch
	{
	}
}
