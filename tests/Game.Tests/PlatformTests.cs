using System.Collections.Generic;
using UnityEngine;
using ZenveVik.Platform;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests : EngineTest
    {
        /// <summary>A store that records what the game asks of it.</summary>
        sealed class RecordingPlatform : Platform
        {
            public readonly List<string> Unlocked = new List<string>();
            public readonly List<(string name, Dictionary<string, object> data)> Events = new List<(string, Dictionary<string, object>)>();

            public override bool HasDlc(PlatformDlc dlc) { return false; }
            public override void BuyDlc(PlatformDlc dlc) { }
            public override SystemLanguage GetLanguage() { return SystemLanguage.English; }
            public override string GetUserName() { return "player"; }
            protected override void InitializePlatform(IPlatformConfig config) { }
            protected override void UpdatePlatform() { }
            protected override void ShutdownPlatform() { }
            protected override void UnlockOnPlatform(PlatformAchievement achievement) { Unlocked.Add(achievement.steamId); }
            protected override void SendAnalyticsEvent(string eventName, Dictionary<string, object> eventData) { Events.Add((eventName, eventData)); }
        }

        sealed class TestConfig : IPlatformConfig
        {
        }

        [Fact]
        public void AchievementIsUnlockedOnlyWhileTheConstraintAllows()
        {
            RecordingPlatform store = new RecordingPlatform();
            Platform.Initialize(store, new TestConfig());
            bool achievementsDisabled = true;
            Platform.Get().SetAchievementUnlockConstraint(() => achievementsDisabled);

            Platform.Get().UnlockAchievement(new PlatformAchievement { steamId = "ACH_BASE_16" });
            achievementsDisabled = false;
            Platform.Get().UnlockAchievement(new PlatformAchievement { steamId = "ACH_BASE_15" });

            Assert.Equal(new[] { "ACH_BASE_15" }, store.Unlocked);
        }

        [Fact]
        public void AnalyticsAreSentOnlyWhileEnabledAndLeaveTheCallersParameters()
        {
            RecordingPlatform store = new RecordingPlatform();
            Platform.Initialize(store, new TestConfig());
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "awakening", 3 } };

            Platform.Get().AnalyticsLevelStart("Mission1", parameters);
            Platform.Get().AnalyticsEnabled(true);
            Platform.Get().AnalyticsLevelStart("Mission2", parameters);

            var sent = Assert.Single(store.Events);
            Assert.Equal("level_start", sent.name);
            Assert.Equal("Mission2", sent.data["level_name"]);
            Assert.Equal(3, sent.data["awakening"]);
            Assert.Single(parameters);
        }
    }
}
