using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Cutscenes;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;
using Xunit;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts as a fresh run of the game: an empty engine and its own data folder (GAME_DATA_PATH).
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            EngineLoop.Reset();
            ResetGameState();
        }

        public void Dispose()
        {
            ResetGameState();
            EngineLoop.Reset();
            Directory.Delete(DataPath, true);
        }

        /// <summary>
        /// The Config scene's save database: it lists the assets, so that saves refer to them by guid.
        /// </summary>
        public static GameObject SaveDataBase(IEnumerable<UnityEngine.Object> assets)
        {
            GameObject database = new GameObject("SaveDataBase");
            database.SetActive(false);
            database.AddComponent<SaveDataBaseObject>().Set("refObjects", assets.Select((asset, i) => new SaveDataBaseObject.RefObject
            {
                guid = "asset-" + i,
                path = "Data/" + asset.name,
                type = asset.GetType().ToString(),
                refObj = asset
            }).ToList());
            database.SetActive(true);
            return database;
        }

        /// <summary>
        /// The task the blackbox made the current one last; none once the world it ran in was torn down.
        /// </summary>
        public static ITask CurrentTask()
        {
            UnityEngine.Object runner = (UnityEngine.Object) typeof(BlackboxManager).GetField("runner", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return runner == null ? null : (ITask) typeof(BlackboxManager).GetField("currentTask", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>
        /// The state the game keeps in static members, forgotten as by a fresh start (the engine's objects
        /// themselves go with EngineLoop.Reset): libraries, searches, the dungeon and battle, contexts, input,
        /// the save database and the interface panels published by their scenes.
        /// </summary>
        static void ResetGameState()
        {
            Input.Clear();
            InputEvents.Clean();
            ((System.Collections.IDictionary) typeof(AssetLibrary).GetField("libraries", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            Search.Clear();
            DungeonManager.Clean();
            DungeonManager.isLoadingSave = false;
            BattleManager.room = null;
            BattleManager.battleData = null;
            BattleManager.engine3D = null;
            BattleManager.GridManager = null;
            BattleManager.TurnManager = null;
            BattleManager.go = null;
            GameContextSystem.ResetContexts(true);
            foreach (string field in new[] { "uis", "cameraShake", "containerHudBattle", "containerHudExplo", "windowManager", "canvas", "controllerHelper" })
                typeof(UIManager).GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, null);
            UIExploEvent.isDisplayed = false;
            StoryManager.isDisplayed = false;
            InputInterpreterGamepadCamera.cameraContainer = null;
            ControllerManager.ClearControllerTypeChangeEvent();
            typeof(ControllerManager).GetField("overridedType", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(ControllerManager).GetField("type", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, ControllerManager.CONTROLLER_TYPE.MOUSE);
            typeof(ControllerManager).GetField("cachedGamepadType", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, ControllerManager.GAMEPAD_TYPE.NONE);
            Rewired.ReInput.players.GetPlayer(0).Clear();
            SequenceClipIntroSequence.musicCinematicTxt = null;
            SequenceClipIntroSequence.musicCinematicTxtLoop = null;
            typeof(GameStateConfig).GetField("current", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(SaveDataBaseObject).GetField("Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(SequenceClip<IntroSequence>).GetField("canSkipIntroduction", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            typeof(SequenceClip<IntroSequence>).GetField("canSkip", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }
    }
}
