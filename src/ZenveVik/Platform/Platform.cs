using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Platform
{
	/// <summary>
	/// The store the game runs on (achievements, content packs, user, language, analytics). One
	/// concrete platform is installed by Initialize and reached through Get; ownership, purchases and
	/// unlocks are answered by that platform alone.
	/// </summary>
	public abstract class Platform
	{
		private static Platform instance;

		private Func<bool> achievementUnlockConstraint;
		private bool analyticsEnabled;

		public static void Initialize(Platform platform, IPlatformConfig config)
		{
			// A platform installed again (a test scene after the start scene) replaces the one
			// before, which is shut down first.
			if (instance != null && instance != platform)
				instance.ShutdownPlatform();

			instance = platform;
			instance.InitializePlatform(config);
		}

		public static Platform Get()
		{
			return instance;
		}

		public static void Update()
		{
			if (instance == null)
				return;
			instance.UpdatePlatform();
		}

		public static void OnDestroy()
		{
			if (instance == null)
				return;
			instance.ShutdownPlatform();
		}

		/// <summary>
		/// While the constraint answers true, UnlockAchievement leaves the achievement locked.
		/// </summary>
		public void SetAchievementUnlockConstraint(Func<bool> constraint)
		{
			achievementUnlockConstraint = constraint;
		}

		public void UnlockAchievement(PlatformAchievement achievement)
		{
			if (achievementUnlockConstraint != null && achievementUnlockConstraint())
				return;
			UnlockOnPlatform(achievement);
		}

		public abstract bool HasDlc(PlatformDlc dlc);

		public abstract void BuyDlc(PlatformDlc dlc);

		public abstract SystemLanguage GetLanguage();

		public abstract string GetUserName();

		// Analytics

		/// <summary>
		/// Follows the player's setting; until it is applied no event is sent.
		/// </summary>
		public void AnalyticsEnabled(bool enabled)
		{
			analyticsEnabled = enabled;
		}

		public void AnalyticsGameStart()
		{
			SendAnalytics("game_start", new Dictionary<string, object>());
		}

		public void AnalyticsGameOver(string name)
		{
			SendAnalytics("game_over", new Dictionary<string, object> { { "name", name } });
		}

		public void AnalyticsLevelStart(string levelName, Dictionary<string, object> parameters)
		{
			SendAnalytics("level_start", WithValue(parameters, "level_name", levelName));
		}

		public void AnalyticsLevelComplete(string levelName, Dictionary<string, object> parameters)
		{
			SendAnalytics("level_complete", WithValue(parameters, "level_name", levelName));
		}

		public void AnalyticsLevelFail(string levelName, Dictionary<string, object> parameters)
		{
			SendAnalytics("level_fail", WithValue(parameters, "level_name", levelName));
		}

		public void AnalyticsTutorialSkip(string tutorialId)
		{
			SendAnalytics("tutorial_skip", new Dictionary<string, object> { { "tutorial_id", tutorialId } });
		}

		public void AnalyticsCutsceneSkip(string sceneName)
		{
			SendAnalytics("cutscene_skip", new Dictionary<string, object> { { "scene_name", sceneName } });
		}

		private void SendAnalytics(string eventName, Dictionary<string, object> eventData)
		{
			if (!analyticsEnabled)
				return;
			SendAnalyticsEvent(eventName, eventData);
		}

		/// <summary>
		/// A copy, so the caller's dictionary is left as it was.
		/// </summary>
		private static Dictionary<string, object> WithValue(Dictionary<string, object> parameters, string key, object value)
		{
			Dictionary<string, object> eventData = parameters == null
				? new Dictionary<string, object>()
				: new Dictionary<string, object>(parameters);
			eventData[key] = value;
			return eventData;
		}

		// Concrete platform

		protected abstract void InitializePlatform(IPlatformConfig config);

		/// <summary>
		/// Called once a frame while the start object lives.
		/// </summary>
		protected abstract void UpdatePlatform();

		protected abstract void ShutdownPlatform();

		protected abstract void UnlockOnPlatform(PlatformAchievement achievement);

		protected abstract void SendAnalyticsEvent(string eventName, Dictionary<string, object> eventData);
	}
}
