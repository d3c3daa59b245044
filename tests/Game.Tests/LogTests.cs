/*
 * Checks the game's logging hooks. The game LogConfig turns the engine logger off. A bug report
 * zips a copy of the current save. Registered console commands are written out as report files.
 * Two tests restore the static state they change in a finally block: the logger's enabled flag, or
 * the registered command.
 */
using System.IO;
using System.IO.Compression;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Saves;
using TMPro;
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
                // Initializing with the game's LogConfig disables Unity's logger, and the only tag
                // the config offers is SAVE.
                ZenveVik.Log.Log.Initialize(new Mechanicus.Config.Log.LogConfig());

                Assert.False(Debug.unityLogger.logEnabled);
                Assert.Equal(new[] { LogTag.SAVE }, new Mechanicus.Config.Log.LogConfig().GetAvailableTags());
            }
            finally
            {
                // Re-enables Unity's logger so later tests still log.
                Debug.unityLogger.logEnabled = true;
            }
        }

        [Fact]
        public void ABugReportSentFromTheGameCarriesACopyOfTheSaveAndLeavesTheSaveInItsSlot()
        {
            // A new save is created under the Steam platform, and its slot index is kept to check
            // it is unchanged after the report.
            ZenveVik.Platform.Platform.Initialize(new ZenveVik.Platform.Steam(), new Mechanicus.Config.SteamConfig());
            SaveManager.New();
            int slot = SaveManager.Get().data.index;
            GameObject root = new GameObject("ReportBug");
            root.SetActive(false);
            UIReportBug report = root.AddComponent<UIReportBug>();
            GameObject success = new GameObject("Success");
            // Set assigns the component's fields by name: the form, the message input and the
            // three state containers; the root is activated only afterwards.
            report.Set("container", new GameObject("Form")).Set("txtMessage", new GameObject("Message").AddComponent<TMP_InputField>())
                .Set("containerInProgress", new GameObject("InProgress")).Set("containerSuccess", success).Set("containerFail", new GameObject("Fail"));
            root.SetActive(true);

            // The report button opens the form; its send button sends it.
            report.Open();
            EngineLoop.Run(15);
            report.SendReport();
            // Sending completes over frames; up to 100 are run until the success container is
            // active.
            Assert.True(EngineLoop.RunUntil(() => success.activeSelf, 100));

            // Exactly one zip must be in the reports folder, holding SaveState.sav under the
            // report save folder; backslashes are turned into slashes since entry names may use
            // either separator.
            string archive = Assert.Single(Directory.GetFiles(ZenveVik.Log.Report.GetReportsPath(), "*.zip"));
            using (ZipArchive zip = ZipFile.OpenRead(archive))
                Assert.Contains(zip.Entries, e => e.FullName.Replace('\\', '/') == SaveUtils.SAVE_REPORT_NAME + "/SaveState.sav");
            // Copying the save into the report leaves the live save in its slot.
            Assert.Equal(slot, SaveManager.Get().data.index);
            report.Close();
            Assert.False(Directory.Exists(SaveUtils.GetProfilePath(-1000)));
        }

        [Fact]
        public void BugReportLogsAreTheRegisteredReportsWrittenToFiles()
        {
            new GameObject("Ark");
            ZenveVik.Log.Console.AddCommand("Hierarchy", UnityDebug.GetHierarchy);
            // A command added and then removed writes no file, so Hierarchy.txt is the only one.
            ZenveVik.Log.Console.AddCommand("Removed", () => "gone");
            ZenveVik.Log.Console.RemoveCommand("Removed");
            try
            {
                string file = Assert.Single(ZenveVik.Log.Console.LogToFiles());

                Assert.Equal("Hierarchy.txt", Path.GetFileName(file));
                // The file lies under the test's data path, and the hierarchy dump names the Ark
                // object created above.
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
