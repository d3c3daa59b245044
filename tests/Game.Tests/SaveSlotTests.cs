/*
 * Exercises save slots on disk under DataPath/Saves: writing and loading back, refusing damaged,
 * missing or empty slots, rotating autosaves, and naming and deleting slots. Every test starts
 * from an unsaved HARD campaign with no canticle, made in the constructor. Save asserts that each
 * write succeeds, and AgeAutosaves rewrites autosave headers on disk to make time pass. Dispose
 * restores the full localization table, which one test replaces with a small one.
 */
using System;
using System.IO;
using System.Linq;
using I2.Loc;
using Mechanicus.ArkMechanicus;
using Mechanicus.Config;
using Mechanicus.Game;
using Mechanicus.Saves;
using Sirenix.Serialization;
using UnityEngine;
using Xunit;
using ZenveVik.Platform;

namespace Game.Tests
{
    public class SaveSlotTests : EngineTest, IDisposable
    {
        readonly NewGameAssets assets;

        // The start-up done, the game library loaded and a campaign under way (not yet saved).
        public SaveSlotTests()
        {
            SaveManager.RefreshSaveStates();
            GameInitialize.InitializePlatform();
            assets = MenuScenes.BuildNewGameLibrary();
            // HARD and canticle 0 are the values the reload test checks for after loading.
            GameNewSaveState.NewGame(new GameNewSaveState.Data { difficulty = GameplayConfig.DIFFICULTY.HARD, canticle = 0 });
        }

        void IDisposable.Dispose()
        {
            // Reloads the shipped localization table and language, since
            // SlotsAreListedDeletedAndNamed loads a three-line table in their place.
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            LocalizationManager.CurrentLanguage = "English";
            Dispose();
            Platform.OnDestroy();
        }

        /// <summary>
        /// Slot folders are named by index, negative ones included; for example, the first
        /// autosave's folder is -500.
        /// </summary>
        string Slot(int index)
        {
            return Path.Combine(DataPath, "Saves", index.ToString());
        }

        /// <summary>
        /// A null index leaves the choice of slot to SaveManager. Checking the result here makes a
        /// failed write stop the test at the save itself.
        /// </summary>
        static SaveResult Save(int? index = null)
        {
            SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult result, index);
            Assert.Equal(SaveResult.STATE.SUCCESS, result.state);
            return result;
        }

        [Fact]
        public void SavedSlotIsWrittenAndLoadsBackTheSameCampaign()
        {
            Save();
            // The header is read straight from disk as JSON, bypassing SaveManager. It must record
            // its slot, the ark state, and the checksum of the Meta.sav beside it.
            SaveState.Data header = SerializationUtility.DeserializeValue<SaveState.Data>(new MemoryStream(File.ReadAllBytes(Path.Combine(Slot(0), "SaveState.sav"))), DataFormat.JSON);
            Assert.Equal(0, header.index);
            Assert.Equal(SaveState.Data.STATE.ARK_MECHANICUS, header.state);
            Assert.Equal(Crc32Utils.GetCrc32(Path.Combine(Slot(0), "Meta.sav")), header.crc32Meta);
            Assert.True(File.Exists(Path.Combine(Slot(0), "Meta.sav.ref")));

            // A new Default campaign replaces the saved one before loading, so the values read
            // afterwards have to come from the slot.
            GameNewSaveState.NewGame(GameNewSaveState.Data.Default);
            GameLoadSaveState.Load(0, out SaveResult result);

            Assert.Equal(SaveResult.STATE.SUCCESS, result.state);
            SaveDataArkMechanicus ark = SaveManager.Get().dataArk;
            Assert.Equal(0, SaveManager.Get().data.index);
            Assert.Equal(GameplayConfig.DIFFICULTY.HARD, ark.Settings.Difficulty);
            Assert.Equal(0, ark.Settings.Canticle);
            Assert.Equal(new[] { "Ada", "Ivo" }, ark.team.techpriestsData.Select(tp => tp.firstname));
            // Loaded techpriests point back to the library's own objects.
            Assert.Same(assets.Techpriests[0], ark.team.techpriestsData[0].baseData);
            Assert.Same(assets.Info, ark.team.techpriestsData[1].info);
            Assert.Same(assets.LitanyOfLife, Assert.Single(ark.canticles.owneds));
            Assert.Same(assets.Rangers, Assert.Single(ark.team.unlockedTroops));
        }

        // A damaged file no longer matches the checksum of its header and is refused with its error, as are a slot
        // missing its file and an empty slot; the campaign under way stays.
        [Fact]
        public void DamagedOrMissingSaveIsRefusedWithItsError()
        {
            Save();
            SaveState current = SaveManager.Get();
            string meta = Path.Combine(Slot(0), "Meta.sav");
            byte[] bytes = File.ReadAllBytes(meta);
            // Keeps the first half of the bytes (for example, 1000 of 2000), so the file no longer
            // matches the checksum in its header.
            File.WriteAllBytes(meta, bytes.Take(bytes.Length / 2).ToArray());
            Assert.NotEqual(current.data.crc32Meta, Crc32Utils.GetCrc32(meta));

            GameLoadSaveState.Load(0, out SaveResult damaged);
            File.Delete(meta);
            // This second load runs after Meta.sav is deleted, and slot 7 was never written.
            GameLoadSaveState.Load(0, out SaveResult missing);
            GameLoadSaveState.Load(7, out SaveResult empty);

            Assert.Equal(SaveResult.STATE.FAIL, damaged.state);
            Assert.StartsWith("Fail to deserialize the save data Meta.sav", damaged.error);
            Assert.Equal(SaveResult.STATE.FAIL, missing.state);
            Assert.StartsWith("Save file doesn't exist", missing.error);
            Assert.Equal(new SaveResult(SaveResult.STATE.FAIL, "No save state to load at index: 7"), empty);
            // The failed loads leave the current save state object in place.
            Assert.Same(current, SaveManager.Get());
        }

        // The ark's autosave: five slots used in turn, the oldest one written over once they are full, and never two
        // autosaves within a quarter of an hour.
        [Fact]
        public void AutosavesRotateThroughFiveSlotsAtMostOnceAQuarterHour()
        {
            // Five autosaves, each followed by ageing all autosaves by 16 minutes (past the
            // quarter-hour gap), fill indices -500 to -496.
            for (int i = 0; i < SaveUtils.AUTOSAVE_NUMBER; i++)
            {
                ArkMechanicusManager.AutosaveMeta(SaveManager.GetAutosaveState(), true);
                AgeAutosaves(TimeSpan.FromMinutes(16));
            }
            Assert.Equal(new[] { -500, -499, -498, -497, -496 }, SaveManager.GetAutoSaveStates().Select(s => s.data.index));

            // With all five slots taken, the sixth autosave goes to -500, the oldest, whose date
            // then becomes the newest of all autosaves.
            ArkMechanicusManager.AutosaveMeta(SaveManager.GetAutosaveState(), true);
            DateTime written = SaveManager.Get(-500).data.dateUpdated;
            Assert.Equal(written, SaveManager.GetAutoSaveStates().Max(s => s.data.dateUpdated));
            Assert.Equal(SaveState.Data.TYPE.AUTOSAVE, SaveManager.Get(-500).data.type);

            // Run again at once, within the quarter hour, it writes nothing: -500 keeps its date,
            // the count stays at five, and no regular slot appears.
            ArkMechanicusManager.AutosaveMeta(SaveManager.GetAutosaveState(), true);
            Assert.Equal(written, SaveManager.Get(-500).data.dateUpdated);
            Assert.Equal(5, SaveManager.GetAutoSaveStates().Count());
            Assert.False(Directory.Exists(Slot(0)));
        }

        // Saving takes the first free slot; a deleted slot frees its folder and its place, and the default names count
        // from one.
        [Fact]
        public void SlotsAreListedDeletedAndNamed()
        {
            // A minimal table with the two name keys, where {0} takes the number.
            LocalizationManager.LoadSource("Key,Type,Desc,English\nGame/SaveStateDefaultName,Text,,Save {0}\nGame/SaveStateAutosave,Text,,Autosave\n");
            LocalizationManager.CurrentLanguage = "English";
            // Each save takes the next unused index: 0, then 1, then 2.
            Save(SaveManager.GetLastUnusedIndex());
            Save(SaveManager.GetLastUnusedIndex());
            Save(SaveManager.GetLastUnusedIndex());
            ArkMechanicusManager.AutosaveMeta(SaveManager.GetAutosaveState(), true);
            Assert.Equal(new[] { -500, 0, 1, 2 }, SaveManager.GetAllSaveStates().Select(s => s.data.index));

            SaveManager.Delete(SaveManager.Get(1));

            Assert.False(Directory.Exists(Slot(1)));
            Assert.Null(SaveManager.Get(1));
            Assert.Equal(new[] { -500, 0, 2 }, SaveManager.GetAllSaveStates().Select(s => s.data.index));
            // After slot 1 is deleted, the next new save would go to index 1 and is named "Save
            // 2", since names count from one. Slot 2 is "Save 3" and the first autosave is
            // "Autosave 1". Saving again fills index 1, so the next name is "Save 4", for index 3.
            Assert.Equal("Save 2", SaveManager.GetNewSaveDefaultName());
            Assert.Equal("Save 3", SaveManager.Get(2).GetDefaultName());
            Assert.Equal("Autosave 1", SaveManager.Get(-500).GetDefaultName());
            Save(SaveManager.GetLastUnusedIndex());
            Assert.Equal("Save 4", SaveManager.GetNewSaveDefaultName());
        }

        // Moves the autosaves back in time, as if that long had passed since they were written.
        void AgeAutosaves(TimeSpan age)
        {
            // The list is copied first because the files are rewritten inside the loop.
            // RefreshSaveStates then rereads them so that SaveManager sees the older dates.
            foreach (SaveState autosave in SaveManager.GetAutoSaveStates().ToList())
            {
                string file = Path.Combine(Slot(autosave.data.index), SaveState.FILE_SAVE_STATE);
                SaveState.Data header = SerializationUtility.DeserializeValue<SaveState.Data>(new MemoryStream(File.ReadAllBytes(file)), DataFormat.JSON);
                header.dateUpdated -= age;
                File.WriteAllBytes(file, SerializationUtility.SerializeValue(header, DataFormat.JSON));
            }
            SaveManager.RefreshSaveStates();
        }
    }
}
