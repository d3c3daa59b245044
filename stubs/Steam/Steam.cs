// Stand-in for the store platform the game starts on (compiled into the game, as it derives from the game's Platform): no store client runs here. The user is the
// machine's user, the language the system's, no content pack is owned (a purchase opens the store page
// and grants nothing; only a test's own call grants one), unlocked achievements and sent analytics
// events are kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Platform
{
	public class Steam : Platform
	{
		// Packs are told apart by name: the game's packs all carry the store id 0 here.
		private readonly HashSet<string> ownedDlcs = new HashSet<string>();
		private readonly HashSet<string> unlockedAchievements = new HashSet<string>();
		private readonly List<string> sentAnalyticsEvents = new List<string>();
		private uint appId;
		private bool running;

		public bool IsRunning { get { return running; } }
		public IEnumerable<string> UnlockedAchievements { get { return unlockedAchievements; } }
		public IList<string> SentAnalyticsEvents { get { return sentAnalyticsEvents; } }

		/// <summary>
		/// For tests only: the store answers that this content pack is owned.
		/// </summary>
		public void GrantDlcForTest(PlatformDlc dlc)
		{
			ownedDlcs.Add(dlc.name);
		}

		public override bool HasDlc(PlatformDlc dlc)
		{
			return running && ownedDlcs.Contains(dlc.name);
		}

		public override void BuyDlc(PlatformDlc dlc)
		{
			Application.OpenURL(dlc.steamUrlStore);
		}

		public override SystemLanguage GetLanguage()
		{
			return Application.systemLanguage;
		}

		public override string GetUserName()
		{
			return Environment.UserName;
		}

		protected override void InitializePlatform(IPlatformConfig config)
		{
			ISteamConfig steamConfig = config as ISteamConfig;
			appId = steamConfig != null ? steamConfig.GetAppId() : 0;
			running = true;
			Debug.Log("Platform Steam initialized (app " + appId + ")");
		}

		protected override void UpdatePlatform()
		{
		}

		protected override void ShutdownPlatform()
		{
			running = false;
		}

		protected override void UnlockOnPlatform(PlatformAchievement achievement)
		{
			if (running && unlockedAchievements.Add(achievement.steamId))
				Debug.Log("Achievement unlocked: " + achievement.steamId);
		}

		protected override void SendAnalyticsEvent(string eventName, Dictionary<string, object> eventData)
		{
			sentAnalyticsEvents.Add(eventName);
		}
	}
}
