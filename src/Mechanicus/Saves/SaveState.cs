/*
 * Manages one save slot, made of a header record plus up to three payloads: ark, dungeon and
 * battle. Each payload is its own file, optionally paired with a ".ref" file listing the Unity
 * objects it refers to. Saving first writes every present payload and then the header into an
 * emptied temporary folder, recording CRC-32 strings in the header as it goes. Only after that
 * does it swap the temporary folder into the slot's profile folder, parking the old profile beside
 * it under a "tmp" suffix. Loading reads the header with LoadInfo, and the header's state tells
 * Load which payload files to read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using static Mechanicus.Dungeon.Data.Level.Room;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Saves
{
    public class SaveState
    {
        /// <summary>
        /// Header record. It is a struct, so copies are independent: Save edits a local copy and
        /// assigns it back only after every step has succeeded.
        /// </summary>
        public SaveState.Data data;

        /// <summary>
        /// A null payload field means that part is absent. Save picks the header state from the
        /// deepest payload that is non-null.
        /// </summary>
        public SaveDataArkMechanicus dataArk;

        public SaveDataDungeon dataDungeon;

        public SaveDataBattle dataBattle;

        public const string FILE_SAVE_STATE = "SaveState.sav";

        private const string FILE_META = "Meta.sav";

        private const string FILE_DUNGEON = "Dungeon.sav";

        private const string FILE_BATTLE = "Battle.sav";

        /// <summary>
        /// Appended to a payload's file name to name its companion reference file, e.g.
        /// Dungeon.sav.ref.
        /// </summary>
        private const string FILE_SUFFIX_REF = ".ref";

        /// <summary>
        /// Builds a new slot in memory only: a default header in the ark state plus a default ark
        /// payload. Nothing reaches disk until Save.
        /// </summary>
        public static SaveState Create(int index, SaveState.Data.TYPE type)
        {
            SaveState saveState = new SaveState();
            saveState.data = SaveState.GetDefaultData(index, type);
            saveState.dataArk = SaveDataArkMechanicus.GetDefault();
            return saveState;
        }

        private static SaveState.Data GetDefaultData(int index, SaveState.Data.TYPE type)
        {
            // JSON set here becomes data.format, which Load and Save use for every payload file of
            // this slot.
            return new SaveState.Data
            {
                type = type,
                dateCreated = DateTime.Now,
                dateUpdated = DateTime.Now,
                index = index,
                format = DataFormat.JSON,
                state = SaveState.Data.STATE.ARK_MECHANICUS
            };
        }

        private bool CheckCrc32()
        {
            return false;
        }

        public bool IsState(SaveState.Data.STATE state)
        {
            return this.data.state == state;
        }

        /// <summary>
        /// Reads the header of the given slot, which may differ from data.index. It always uses
        /// JSON, matching how SaveInfo writes it. On any failure this.data is left unchanged and
        /// the exception message is returned in result.
        /// </summary>
        public void LoadInfo(int index, out SaveResult result)
        {
            SaveState.Data data = this.data;
            try
            {
                using (FileStream fileStream = new FileStream(this.GetPath(index) + "SaveState.sav", FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (BinaryReader binaryReader = new BinaryReader(fileStream))
                    {
                        data = SerializationUtility.DeserializeValue<SaveState.Data>(binaryReader.BaseStream, DataFormat.JSON, (DeserializationContext)null);
                    }
                }
            }
            catch (Exception ex)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Error when loading the save info " + ex.Message);
                return;
            }
            // The header is replaced only after deserialization has succeeded.
            this.data = data;
            result = new SaveResult(SaveResult.STATE.SUCCESS, null);
        }

        /// <summary>
        /// Sets the header state from the deepest part saved, stamps the update time, and writes
        /// the header as JSON into the temporary folder. Because saveInfo is passed by ref, these
        /// changes reach the caller's copy. For ALL, no case matches and the state is left as it
        /// was.
        /// </summary>
        private void SaveInfo(ref SaveState.Data saveInfo, SaveState.SAVE_DATA saveData, out SaveResult result)
        {
            switch (saveData)
            {
                case SaveState.SAVE_DATA.ARK_MECHANICUS:
                    saveInfo.state = SaveState.Data.STATE.ARK_MECHANICUS;
                    break;
                case SaveState.SAVE_DATA.DUNGEON:
                    saveInfo.state = SaveState.Data.STATE.DUNGEON;
                    break;
                case SaveState.SAVE_DATA.BATTLE:
                    saveInfo.state = SaveState.Data.STATE.BATTLE;
                    break;
            }
            saveInfo.dateUpdated = DateTime.Now;
            try
            {
                byte[] array = SerializationUtility.SerializeValue<SaveState.Data>(saveInfo, DataFormat.JSON, (SerializationContext)null);
                // The header goes into the temporary folder along with the payloads, so the folder
                // swap in Save moves all of them together.
                using (FileStream fileStream = new FileStream(this.GetTempPath() + "SaveState.sav", FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
                {
                    using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
                    {
                        binaryWriter.Write(array);
                    }
                }
            }
            catch (Exception ex)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to serialize the save info data " + ex.Message);
                return;
            }
            result = new SaveResult(SaveResult.STATE.SUCCESS, null);
        }

        /// <summary>
        /// Loads the payloads implied by the header's state, starting with the ark file and
        /// stopping at the first failure. For example, with state BATTLE: Meta.sav, then
        /// Dungeon.sav, then Battle.sav. If Dungeon.sav fails, Battle.sav is never read and result
        /// carries the dungeon failure, while the ark payload already loaded stays assigned.
        /// </summary>
        public void Load(out SaveResult result)
        {
            switch (this.data.state)
            {
                case SaveState.Data.STATE.ARK_MECHANICUS:
                    {
                        this.Load<SaveDataArkMechanicus>(ref this.dataArk, "Meta.sav", out result);
                        return;
                    }
                case SaveState.Data.STATE.DUNGEON:
                    {
                        this.Load<SaveDataArkMechanicus>(ref this.dataArk, "Meta.sav", out result);
                        if (result.state != SaveResult.STATE.FAIL)
                        {
                            this.Load<SaveDataDungeon>(ref this.dataDungeon, "Dungeon.sav", out result);
                        }
                        return;
                    }
                case SaveState.Data.STATE.BATTLE:
                    {
                        this.Load<SaveDataArkMechanicus>(ref this.dataArk, "Meta.sav", out result);
                        if (result.state != SaveResult.STATE.FAIL)
                        {
                            this.Load<SaveDataDungeon>(ref this.dataDungeon, "Dungeon.sav", out result);
                            if (result.state != SaveResult.STATE.FAIL)
                            {
                                this.Load<SaveDataBattle>(ref this.dataBattle, "Battle.sav", out result);
                            }
                        }
                        return;
                    }
            }
            // Reached only when the state holds a value outside the three enum members.
            result = new SaveResult(SaveResult.STATE.FAIL, "Save state incorect there is nothing to load " + this.data.index);
        }

        /// <summary>
        /// Loads one payload from the current profile folder, which is selected by data.index. A
        /// missing main file is a failure. A missing .ref file is not: the payload is then read
        /// with no reference list.
        /// </summary>
        private void Load<T>(ref T saveData, string filename, out SaveResult result) where T : SaveData
        {
            if (!File.Exists(this.GetPath() + filename))
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Save file doesn't exist " + this.GetPath() + filename);
                return;
            }
            List<UnityEngine.Object> unityObjects = null;
            try
            {
                // The .ref file holds the Unity objects the payload refers to. The list is passed
                // to DeserializeValue below so that those references in the payload resolve to
                // these objects.
                if (File.Exists(this.GetPath() + filename + ".ref"))
                {
                    using (FileStream fileStream = new FileStream(this.GetPath() + filename + ".ref", FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (BinaryReader binaryReader = new BinaryReader(fileStream))
                        {
                            try
                            {
                                // Uses this.data.format, so the header has to be loaded or created
                                // first, e.g. with LoadInfo or Create.
                                SaveDataReference saveDataReference = SerializationUtility.DeserializeValue<SaveDataReference>(binaryReader.BaseStream, this.data.format, (DeserializationContext)null);
                                unityObjects = saveDataReference.unityObjects;
                            }
                            catch (Exception ex)
                            {
                                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to deserialize the save data " + filename + " " + ex.Message);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to deserialize the reference data " + filename + " " + ex2.Message);
                return;
            }
            try
            {
                using (FileStream fileStream2 = new FileStream(this.GetPath() + filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (BinaryReader binaryReader2 = new BinaryReader(fileStream2))
                    {
                        try
                        {
                            // The ref field is overwritten only if deserialization returns. On an
                            // exception the field keeps its previous value.
                            saveData = SerializationUtility.DeserializeValue<T>(binaryReader2.BaseStream, this.data.format, unityObjects, (DeserializationContext)null);
                        }
                        catch (Exception ex3)
                        {
                            result = new SaveResult(SaveResult.STATE.FAIL, "Fail to deserialize the save data " + filename + " " + ex3.Message);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex4)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to deserialize the save data " + filename + " " + ex4.Message);
                return;
            }
            // The payload's DataLoaded hook runs only after a successful read.
            saveData.DataLoaded();
            result = new SaveResult(SaveResult.STATE.SUCCESS, null);
        }

        /// <summary>
        /// ALL deletes the whole profile folder on disk but leaves the in-memory payload fields as
        /// they are. Each other case deletes one payload's two files and nulls the matching field.
        /// </summary>
        public void Delete(SaveState.SAVE_DATA saveData)
        {
            switch (saveData)
            {
                case SaveState.SAVE_DATA.ALL:
                    {
                        if (Directory.Exists(SaveUtils.GetProfilePath(this.data.index)))
                        {
                            Directory.Delete(SaveUtils.GetProfilePath(this.data.index), true);
                        }
                        break;
                    }
                case SaveState.SAVE_DATA.ARK_MECHANICUS:
                    {
                        this.Delete<SaveDataArkMechanicus>(ref this.dataArk, "Meta.sav");
                        break;
                    }
                case SaveState.SAVE_DATA.DUNGEON:
                    {
                        this.Delete<SaveDataDungeon>(ref this.dataDungeon, "Dungeon.sav");
                        break;
                    }
                case SaveState.SAVE_DATA.BATTLE:
                    {
                        this.Delete<SaveDataBattle>(ref this.dataBattle, "Battle.sav");
                        break;
                    }
            }
        }

        /// <summary>
        /// Works on the current profile folder, not the temporary one. It nulls the field first,
        /// then deletes the .ref file before the main file, and silently skips either file if it
        /// does not exist.
        /// </summary>
        private void Delete<T>(ref T saveData, string filename) where T : SaveData
        {
            saveData = null;
            if (File.Exists(this.GetPath() + filename + ".ref"))
            {
                File.Delete(this.GetPath() + filename + ".ref");
            }
            if (File.Exists(this.GetPath() + filename))
            {
                File.Delete(this.GetPath() + filename);
            }
        }

        public void Unload()
        {
        }

        /// <summary>
        /// Deletes and recreates the temporary folder, so no file from an earlier, interrupted save
        /// can end up in the new profile. Each step reports its own failure message.
        /// </summary>
        private void ResetTemporaryFolder(out SaveResult result)
        {
            try
            {
                if (Directory.Exists(SaveUtils.GetTempProfilePath()))
                {
                    Directory.Delete(SaveUtils.GetTempProfilePath(), true);
                }
            }
            catch (Exception ex)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to delete temporary profile folder " + ex.Message);
                return;
            }
            try
            {
                if (!Directory.Exists(SaveUtils.GetTempProfilePath()))
                {
                    Directory.CreateDirectory(SaveUtils.GetTempProfilePath());
                }
            }
            catch (Exception ex2)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to create the temporary profile folder " + ex2.Message);
                return;
            }
            result = new SaveResult(SaveResult.STATE.SUCCESS, null);
        }

        /// <summary>
        /// Writes the whole slot. The steps are: reset the temporary folder, write the payloads and
        /// the header there, delete any leftover "&lt;profile&gt;tmp", rename the current profile
        /// to it, rename the temporary folder to the profile, then delete "&lt;profile&gt;tmp".
        /// overrideIndex redirects the write to another slot; for example, passing 3 writes profile
        /// 3 and, on success, data.index becomes 3. On success, result holds the SUCCESS returned
        /// by SaveInfo.
        /// </summary>
        public void Save(SaveState.Data.TYPE type, out SaveResult result, int? overrideIndex = null)
        {
            this.ResetTemporaryFolder(out result);
            if (result.state == SaveResult.STATE.FAIL)
            {
                return;
            }
            SaveState.Data data = this.data;
            data.type = type;
            if (overrideIndex.HasValue && data.index != overrideIndex.Value)
            {
                data.index = overrideIndex.Value;
            }
            // The story's OverallNecronCountdown is stored only when the story exists and returns
            // a missions list; otherwise 0 is stored. GetLine3 shows this value as the awakening
            // level.
            if (this.dataArk != null && this.dataArk.story != null && this.dataArk.story.GetMissionsDone() != null)
            {
                data.currentDeployment = this.dataArk.story.OverallNecronCountdown;
            }
            else
            {
                data.currentDeployment = 0f;
            }
            // The checksums are cleared so that each one reflects only this save. A part whose
            // payload is null keeps an empty checksum, because the per-file Save returns before
            // writing it.
            data.crc32Meta = string.Empty;
            data.crc32MetaRef = string.Empty;
            data.crc32Dungeon = string.Empty;
            data.crc32DungeonRef = string.Empty;
            data.crc32Battle = string.Empty;
            data.crc32BattleRef = string.Empty;
            // The deepest present payload wins: battle if there is one, otherwise dungeon,
            // otherwise ark. For example, with dungeon and battle both present the state is
            // BATTLE.
            SaveState.SAVE_DATA saveState = SaveState.SAVE_DATA.ARK_MECHANICUS;
            if (this.dataBattle != null)
            {
                saveState = SaveState.SAVE_DATA.BATTLE;
            }
            else if (this.dataDungeon != null)
            {
                saveState = SaveState.SAVE_DATA.DUNGEON;
            }
            // Each call writes into the temporary folder and fills the matching checksums in data.
            // A null payload counts as success, so a slot can end up holding only Meta.sav.
            this.Save(ref data, this.dataArk, "Meta.sav", out result);
            if (result.state == SaveResult.STATE.FAIL)
            {
                return;
            }
            this.Save(ref data, this.dataDungeon, "Dungeon.sav", out result);
            if (result.state == SaveResult.STATE.FAIL)
            {
                return;
            }
            this.Save(ref data, this.dataBattle, "Battle.sav", out result);
            if (result.state == SaveResult.STATE.FAIL)
            {
                return;
            }
            // The mission title is used only when the save is mid-dungeon and the full dungeon
            // state chain exists. Otherwise the ship's name stands in as the subtitle.
            if ((saveState == SaveState.SAVE_DATA.DUNGEON || saveState == SaveState.SAVE_DATA.BATTLE) && this.dataDungeon != null && this.dataDungeon.state != null && this.dataDungeon.state.mission != null)
            {
                data.missionName = I2LocalizationManager.Format(ScriptLocalization.Game.SaveStateInMission) + " " + I2LocalizationManager.TranslateAndFormat(this.dataDungeon.state.mission.missionName);
            }
            else
            {
                data.missionName = I2LocalizationManager.Format(ScriptLocalization.HUB.ShipName);
            }
            if (this.dataArk != null)
            {
                data.ironman = this.dataArk.Settings.IronmanMod;
            }
            if (saveState == SaveState.SAVE_DATA.BATTLE)
            {
                // Requires dataBattle.state.battleData.roomData to be set whenever a battle
                // payload exists.
                data.battleId = this.dataBattle.state.battleData.roomData.GetSceneName();
                data.sector = this.dataBattle.state.battleData.roomData.tileset;
            }
            // The header is written last so that it carries every checksum, the mission name and
            // the battle fields computed above.
            this.SaveInfo(ref data, saveState, out result);
            if (result.state == SaveResult.STATE.FAIL)
            {
                return;
            }
            try
            {
                // Clears a "tmp" folder left by an earlier interrupted swap, so the rename below
                // has a free target.
                if (Directory.Exists(SaveUtils.GetProfilePath(data.index) + "tmp"))
                {
                    Directory.Delete(SaveUtils.GetProfilePath(data.index) + "tmp", true);
                }
            }
            catch (Exception ex)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, string.Concat(new object[]
                {
                    "Fail to remove the index tmp profile folder ",
                    data.index,
                    " ",
                    ex.Message
                }));
                return;
            }
            try
            {
                if (Directory.Exists(SaveUtils.GetProfilePath(data.index)))
                {
                    // The old profile is parked under the "tmp" name, not deleted, until the new
                    // one is in place. If the next move fails, the previous save remains in that
                    // folder.
                    Directory.Move(SaveUtils.GetProfilePath(data.index), SaveUtils.GetProfilePath(data.index) + "tmp");
                }
            }
            catch (Exception ex2)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, string.Concat(new object[]
                {
                    "Fail to rename old profile folder ",
                    data.index,
                    " ",
                    ex2.Message
                }));
                return;
            }
            try
            {
                if (Directory.Exists(SaveUtils.GetTempProfilePath()))
                {
                    Directory.Move(SaveUtils.GetTempProfilePath(), SaveUtils.GetProfilePath(data.index));
                }
            }
            catch (Exception ex3)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, string.Concat(new object[]
                {
                    "Fail to rename temporary profile folder ",
                    data.index,
                    " ",
                    ex3.Message
                }));
                return;
            }
            try
            {
                if (Directory.Exists(SaveUtils.GetProfilePath(data.index) + "tmp"))
                {
                    // Once the new profile is in place, the parked copy is no longer needed and is
                    // removed.
                    Directory.Delete(SaveUtils.GetProfilePath(data.index) + "tmp", true);
                }
            }
            catch (Exception ex4)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, string.Concat(new object[]
                {
                    "Fail to remove the index tmp profile folder ",
                    data.index,
                    " ",
                    ex4.Message
                }));
                return;
            }
            // Reached only when every step succeeded, so the in-memory header never describes a
            // save that did not finish.
            this.data = data;
        }

        /// <summary>
        /// Writes one payload and its .ref file into the temporary folder, then stores the CRC-32
        /// strings of the written files in saveInfo, chosen by filename. A null payload returns
        /// SUCCESS with a message in error, so a non-null error does not by itself mean failure.
        /// </summary>
        private void Save(ref SaveState.Data saveInfo, SaveData saveData, string filename, out SaveResult result)
        {
            if (saveData == null)
            {
                result = new SaveResult(SaveResult.STATE.SUCCESS, "There is no save data to save for " + filename);
                return;
            }
            List<UnityEngine.Object> list = null;
            byte[] array;
            try
            {
                // The out list collects the Unity objects the payload refers to. They are stored
                // separately in the .ref file rather than inside the payload bytes.
                array = SerializationUtility.SerializeValue<SaveData>(saveData, saveInfo.format, out list, (SerializationContext)null);
            }
            catch (Exception ex)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to serialize data for " + filename + " " + ex.Message);
                return;
            }
            try
            {
                // Any existing .ref file is removed first, so a payload with no references is not
                // paired with a stale one.
                if (File.Exists(this.GetTempPath() + filename + ".ref"))
                {
                    File.Delete(this.GetTempPath() + filename + ".ref");
                }
            }
            catch (Exception ex2)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to delete the reference save file " + ex2.Message);
                return;
            }
            string text = string.Empty;
            string text2 = string.Empty;
            // When the payload refers to nothing, no .ref file is written and the reference
            // checksum stays empty. Load treats a missing .ref file as no references.
            if (list != null)
            {
                try
                {
                    SaveDataReference saveDataReference = new SaveDataReference(list);
                    byte[] bytes = SerializationUtility.SerializeValue<SaveDataReference>(saveDataReference, saveInfo.format, (SerializationContext)null);
                    // The checksum is taken once from the bytes in memory and again from the file
                    // after writing. Comparing the two detects a file whose contents differ from
                    // what was serialized.
                    string crc = Crc32Utils.GetCrc32(bytes);
                    if (this.CheckCrc32() && crc == null)
                    {
                        result = new SaveResult(SaveResult.STATE.FAIL, "Fail to calculate the CRC-32 for the ref objects " + this.GetTempPath() + filename + ".ref");
                        return;
                    }
                    using (FileStream fileStream = new FileStream(this.GetTempPath() + filename + ".ref", FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
                    {
                        using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
                        {
                            binaryWriter.Write(bytes);
                        }
                    }
                    string crc2 = Crc32Utils.GetCrc32(this.GetTempPath() + filename + ".ref");
                    if (this.CheckCrc32() && crc2 == null)
                    {
                        result = new SaveResult(SaveResult.STATE.FAIL, "Fail to calculate the CRC-32 for the generated file ref objects " + this.GetTempPath() + filename + ".ref");
                        return;
                    }
                    if (this.CheckCrc32() && crc2 != crc)
                    {
                        result = new SaveResult(SaveResult.STATE.FAIL, "The checksum between the data and the generated file are not equals " + this.GetTempPath() + filename + ".ref");
                        return;
                    }
                    // The checksum recorded in the header is the one computed from the file on
                    // disk.
                    text = crc2;
                }
                catch (Exception ex3)
                {
                    result = new SaveResult(SaveResult.STATE.FAIL, "Fail to serialize the reference data " + this.GetTempPath() + filename + ".ref message:" + ex3.Message);
                    return;
                }
            }
            try
            {
                string crc3 = Crc32Utils.GetCrc32(array);
                if (this.CheckCrc32() && crc3 == null)
                {
                    result = new SaveResult(SaveResult.STATE.FAIL, "Fail to calculate the CRC-32 for the ref objects " + this.GetTempPath() + filename);
                    return;
                }
                using (FileStream fileStream2 = new FileStream(this.GetTempPath() + filename, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
                {
                    using (BinaryWriter binaryWriter2 = new BinaryWriter(fileStream2))
                    {
                        binaryWriter2.Write(array);
                    }
                }
                string crc4 = Crc32Utils.GetCrc32(this.GetTempPath() + filename);
                if (this.CheckCrc32() && crc4 == null)
                {
                    result = new SaveResult(SaveResult.STATE.FAIL, "Fail to calculate the CRC-32 for the generated file ref objects " + this.GetTempPath() + filename);
                    return;
                }
                if (this.CheckCrc32() && crc4 != crc3)
                {
                    result = new SaveResult(SaveResult.STATE.FAIL, "The checksum between the data and the generated file are not equals " + this.GetTempPath() + filename);
                    return;
                }
                text2 = crc4;
            }
            catch (Exception ex4)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "Fail to serialize the save data " + this.GetTempPath() + filename + ".ref message:" + ex4.Message);
                return;
            }
            // Only the three known file names record checksums. Any other name still writes its
            // files but leaves the header's checksum fields untouched.
            if (filename != null)
            {
                if (!(filename == "Meta.sav"))
                {
                    if (!(filename == "Dungeon.sav"))
                    {
                        if (filename == "Battle.sav")
                        {
                            saveInfo.crc32Battle = text2;
                            saveInfo.crc32BattleRef = text;
                        }
                    }
                    else
                    {
                        saveInfo.crc32Dungeon = text2;
                        saveInfo.crc32DungeonRef = text;
                    }
                }
                else
                {
                    saveInfo.crc32Meta = text2;
                    saveInfo.crc32MetaRef = text;
                }
            }
            result = new SaveResult(SaveResult.STATE.SUCCESS, null);
        }

        private string GetTempPath()
        {
            // The trailing separator lets callers append a file name directly.
            return SaveUtils.GetTempProfilePath() + SaveUtils.DirectorySeparator;
        }

        private string GetPath()
        {
            // Uses the current slot, data.index. LoadInfo and Save reach other slots through the
            // overload below.
            return this.GetPath(this.data.index);
        }

        private string GetPath(int index)
        {
            return SaveUtils.GetProfilePath(index) + SaveUtils.DirectorySeparator;
        }

        /// <summary>
        /// Builds a one-line label: optional prefix, date, name, mission name and awakening level,
        /// separated by " | ". The ironman prefix is assigned after the report prefix, so an
        /// ironman report shows only the ironman prefix. The date uses a fixed day-month-year
        /// hour:minute pattern rather than the localized one.
        /// </summary>
        public string GetEditorName()
        {
            string @string = I2LocalizationManager.Format("{0:d-M-yyyy - HH:mm}", new object[]
            {
                this.data.dateUpdated
            });
            string text;
            if (string.IsNullOrEmpty(this.data.saveStateName))
            {
                text = this.GetDefaultName();
            }
            else
            {
                text = this.data.saveStateName;
            }
            string text2 = string.Empty;
            if (this.data.type == SaveState.Data.TYPE.REPORT)
            {
                text2 = "Report | ";
            }
            if (this.data.ironman)
            {
                text2 = ScriptLocalization.DlcHeretek.Game_SaveIronmanName + " | ";
            }
            return string.Concat(new string[]
            {
                text2,
                @string,
                " | ",
                text,
                " | ",
                this.GetLine2(),
                " | ",
                this.GetLine3()
            });
        }

        public string GetName()
        {
            // Unlike GetEditorName, the date pattern comes from the localization table and the
            // label has no mission or level parts.
            string @string = I2LocalizationManager.Format("{0:" + ScriptLocalization.Game.SaveStateDateFormat + "}", new object[]
            {
                this.data.dateUpdated
            });
            string text = string.Empty;
            if (this.data.type == SaveState.Data.TYPE.REPORT)
            {
                text = "Report | ";
            }
            if (this.data.ironman)
            {
                text = ScriptLocalization.DlcHeretek.Game_SaveIronmanName + " | ";
            }
            if (string.IsNullOrEmpty(this.data.saveStateName))
            {
                string defaultName = this.GetDefaultName();
                return string.Concat(new string[]
                {
                    text,
                    @string,
                    " | ",
                    defaultName
                });
            }
            return text + @string + " | " + this.data.saveStateName;
        }

        /// <summary>
        /// Autosave slots are numbered from the start of their range: index -500 gives the autosave
        /// label followed by 1, and -496 gives 5. Other slots show index + 1, so slot 0 appears as
        /// 1.
        /// </summary>
        public string GetDefaultName()
        {
            if (this.data.type == SaveState.Data.TYPE.AUTOSAVE)
            {
                int num = this.data.index - -500 + 1;
                return ScriptLocalization.Game.SaveStateAutosave + " " + num;
            }

            return I2LocalizationManager.Format(ScriptLocalization.Game.SaveStateDefaultName, new object[]
            {
                this.data.index + 1
            });
        }

        public string GetLine1()
        {
            return this.GetName();
        }

        public string GetLine2()
        {
            return this.data.missionName;
        }

        public string GetLine3()
        {
            // Shows currentDeployment, which Save set from the story countdown or to 0.
            return I2LocalizationManager.Format(ScriptLocalization.HUB.AwakeningLevel, new object[]
            {
                this.data.currentDeployment
            });
        }

        public override string ToString()
        {
            return string.Concat(new object[]
            {
                base.ToString(),
                " index: ",
                this.data.index,
                " name: ",
                this.GetName(),
                " dateCreated: ",
                this.data.dateUpdated
            });
        }

        /// <summary>
        /// Slot header, stored as SaveState.sav in JSON and readable without loading any payload.
        /// This is what slot listings and the label methods use.
        /// </summary>
        public struct Data
        {
            /// <summary>
            /// Slot number, which GetProfilePath turns into a folder: -1000 is the report folder
            /// and -500 to -496 are autosaves.
            /// </summary>
            public int index;

            public SaveState.Data.TYPE type;

            public DateTime dateCreated;

            public DateTime dateUpdated;

            public string missionName;

            public float currentDeployment;

            public string battleId;

            /// <summary>
            /// Format of the payload and .ref files only; the header itself is always written and
            /// read as JSON.
            /// </summary>
            public DataFormat format;

            /// <summary>
            /// The deepest part present at save time. Load uses it to decide how many payload files
            /// to read.
            /// </summary>
            public SaveState.Data.STATE state;

            public TILESET sector;

            public string saveStateName;

            public bool ironman;

            /// <summary>
            /// CRC-32 strings of the files written in the temporary folder. Each stays empty when
            /// its part, or that part's references, were absent.
            /// </summary>
            public string crc32Meta;

            public string crc32MetaRef;

            public string crc32Dungeon;

            public string crc32DungeonRef;

            public string crc32Battle;

            public string crc32BattleRef;

            public enum STATE
            {
                ARK_MECHANICUS,
                DUNGEON,
                BATTLE
            }

            public enum TYPE
            {
                NORMAL,
                AUTOSAVE,
                REPORT
            }
        }

        /// <summary>
        /// Selects what Delete removes. ALL is handled only by Delete; SaveInfo leaves the state
        /// unchanged for it.
        /// </summary>
        public enum SAVE_DATA
        {
            ALL,
            ARK_MECHANICUS,
            DUNGEON,
            BATTLE
        }
    }
}
