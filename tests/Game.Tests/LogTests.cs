using System.IO;
using UnityEngine;
using ZenveVik.Utils;
using Xunit;

namespace Game.Tests
{
    public class LogTests : EngineTest
    {
        [Fact]
        public void GameLogConfigSwitchesTheEngineLogOff()
        {
            try
            {
                ZenveVik.Log.Log.Initialize(new Mechanicus.Config.Log.LogConfig());

                Assert.False(Debug.unityLogger.logEnabled);
                Assert.Equal(new[] { LogTag.SAVE }, new Mechanicus.Config.Log.LogConfig().GetAvailableTags());
            }
            finally
            {
                Debug.unityLogger.logEnabled = true;
            }
        }

        [Fact]
        public void BugReportLogsAreTheRegisteredReportsWrittenToFiles()
        {
            new GameObject("Ark");
            ZenveVik.Log.Console.AddCommand("Hierarchy", UnityDebug.GetHierarchy);
            ZenveVik.Log.Console.AddCommand("Removed", () => "gone");
            ZenveVik.Log.Console.RemoveCommand("Removed");
            try
            {
                string file = Assert.Single(ZenveVik.Log.Console.LogToFiles());

                Assert.Equal("Hierarchy.txt", Path.GetFileName(file));
                Assert.StartsWith(DataPath, file);
                Assert.Contains("Ark", File.ReadAllText(file));
            }
            finally
            {
                ZenveVik.Log.Console.RemoveCommand("Hierarchy");
            }
        }
    }
}
