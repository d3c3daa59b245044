/*
 * Keeps an in-memory index of the save slots found on disk and tracks the currently loaded save.
 * RefreshSaveStates scans the root save folder and sorts each subfolder into a normal slot, one of
 * five autosave slots, or the single report save. Create, Save and Delete change disk state
 * through SaveState and then rescan, so the lists always mirror the folders. Load and New set the
 * current save, which the parameterless Save and Unload then use. The static constructor runs the
 * first scan.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using System;
using I2.Loc;
using System.Linq;
using System.IO;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Saves
{
  [ExecuteInEditMode]
  public static class SaveManager
  {
    /// <summary>
    /// Normal saves indexed by slot number, with null for gaps between existing folders.
    /// </summary>
    private static List<SaveState> saveStates;
    /// <summary>
    /// Always five autosave slots after a refresh, with null for an empty slot.
    /// </summary>
    private static List<SaveState> autoSaveStates;
    private static SaveState saveStateReport;
    /// <summary>
    /// The currently loaded save. It is null until Load or New sets it and again after Unload.
    /// </summary>
    private static SaveState saveState;

    static SaveManager() => SaveManager.RefreshSaveStates();

    public static void RefreshSaveStates()
    {
      SaveManager.saveStates = new List<SaveState>();
      SaveManager.saveStateReport = (SaveState) null;
      SaveManager.autoSaveStates = new List<SaveState>();
      // The five null autosave slots are pre-filled so loaded autosaves can be stored by position.
      for (int index = 0; index < 5; ++index)
        SaveManager.autoSaveStates.Add((SaveState) null);
      if (!Directory.Exists(SaveUtils.GetRootSavePath()))
        Directory.CreateDirectory(SaveUtils.GetRootSavePath());
      DirectoryInfo directoryInfo = new DirectoryInfo(SaveUtils.GetRootSavePath());
      Dictionary<int, SaveState> dictionary = new Dictionary<int, SaveState>();
      int num1 = int.MinValue;
      foreach (FileSystemInfo directory in directoryInfo.GetDirectories())
      {
        int? directoryName = SaveManager.GetIndexWithDirectoryName(directory.Name);
        if (directoryName.HasValue)
        {
          SaveState saveState = new SaveState();
          // Folders without a SaveState.sav file are ignored entirely.
          if (File.Exists(SaveUtils.GetProfilePath(directoryName.Value) + SaveUtils.DirectorySeparator + "SaveState.sav"))
          {
            SaveResult loadResult;
            saveState.LoadInfo(directoryName.Value, out loadResult);
            if (SaveUtils.IsIndexAutosave(directoryName.Value))
              SaveManager.autoSaveStates[directoryName.Value - -500] = saveState;
            else if (directoryName.Value == -1000)
            {
              SaveManager.saveStateReport = saveState;
            }
            else
            {
              // Negative indices that are neither autosave nor report are skipped.
              if (directoryName.Value < 0)
                continue;
              dictionary.Add(directoryName.Value, saveState);
              int? nullable = directoryName;
              int num2 = num1;
              // This keeps num1 at the highest normal index seen so far.
              if ((nullable.GetValueOrDefault() <= num2 ? 1 : (!nullable.HasValue ? 1 : 0)) == 0)
                num1 = directoryName.Value;
            }
          }
        }
      }
      // With no normal saves, num1 stays at int.MinValue and saveStates stays empty.
      if (num1 < 0)
        return;
      // For example, folders 0 and 2 give the list [s0, null, s2].
      for (int index = 0; index <= num1; ++index)
        SaveManager.saveStates.Add((SaveState) null);
      foreach (KeyValuePair<int, SaveState> keyValuePair in dictionary)
        SaveManager.saveStates[keyValuePair.Key] = keyValuePair.Value;
    }

    /// <summary>
    /// "SaveReport" maps to the report index -1000, and numeric names map to their value. Any other
    /// name yields null and is skipped.
    /// </summary>
    private static int? GetIndexWithDirectoryName(string name)
    {
      if (name == "SaveReport")
        return new int?(-1000);
      int result;
      if (!int.TryParse(name, out result))
        return new int?();
      return new int?(result);
    }

    public static void New()
    {
      SaveState saveState1 = (SaveState) null;
      // The first gap is reused before the list is extended. This is the same rule
      // GetLastUnusedIndex follows.
      for (int index = 0; index < SaveManager.saveStates.Count; ++index)
      {
        if (SaveManager.saveStates[index] == null)
        {
          SaveState saveState2 = SaveManager.Create(index);
          SaveManager.saveStates[index] = saveState2;
          saveState1 = saveState2;
          break;
        }
      }
      if (saveState1 == null)
      {
        SaveState saveState2 = SaveManager.Create(SaveManager.saveStates.Count);
        SaveManager.saveStates.Add(saveState2);
        saveState1 = saveState2;
      }
      SaveManager.saveState = saveState1;
      // The rescan rebuilds the lists from disk, but the current save keeps the object just
      // created.
      SaveManager.RefreshSaveStates();
    }

    public static void Load(int index, out SaveResult result)
    {
      SaveState saveState = SaveManager.Get(index);
      if (saveState == null)
      {
        result = new SaveResult(SaveResult.STATE.FAIL, "No save state to load at index: " + index.ToString());
      }
      else
      {
        // The current save is replaced only on SUCCESS. A failed load leaves the previous one in
        // place.
        saveState.Load(out result);
        if (result.state != SaveResult.STATE.SUCCESS)
          return;
        SaveManager.saveState = saveState;
      }
    }

    public static void Unload()
    {
      // This requires a current save. Calling it while none is loaded throws.
      SaveManager.saveState.Unload();
      SaveManager.saveState = (SaveState) null;
    }

    public static bool CanAutoSave()
    {
      if (SaveManager.autoSaveStates.Count == 0)
        return true;
      DateTime dateTime = DateTime.MinValue;
      foreach (SaveState autoSaveState in SaveManager.autoSaveStates)
      {
        if (autoSaveState != null && autoSaveState.data.dateUpdated > dateTime)
          dateTime = autoSaveState.data.dateUpdated;
      }
      // 900 seconds is 15 minutes. If the newest autosave is 10 minutes old, 600 < 900 and this
      // returns false. With no autosaves, the date stays MinValue and this returns true.
      return (DateTime.Now - dateTime).TotalSeconds >= 900.0;
    }

    public static SaveState GetAutosaveState()
    {
      for (int index = 0; index < SaveManager.autoSaveStates.Count; ++index)
      {
        if (SaveManager.autoSaveStates[index] == null)
        {
          // An empty slot i gets index -500 + i. For example, slot 2 gets -498.
          int overrideIndex = -500 + index;
          SaveState saveState = SaveManager.Create(overrideIndex);
          return saveState;
        }
      }
      // When all slots are full, the oldest autosave by dateUpdated is returned so it can be
      // overwritten.
      return SaveManager.autoSaveStates.OrderBy<SaveState, DateTime>(
        (Func<SaveState, DateTime>) (e => e == null ? DateTime.MinValue : e.data.dateUpdated)).ToList<SaveState>().First<SaveState>();
    }

    public static void Save(SaveState state, SaveState.Data.TYPE type, out SaveResult result, int? overrideIndex = null)
    {
      state.Save(type, out result, overrideIndex);
      if (result.state == SaveResult.STATE.FAIL)
        return;
      // A rescan follows any result other than FAIL, so new or moved folders appear in the lists.
      SaveManager.RefreshSaveStates();
    }

    public static void Save(SaveState.Data.TYPE type, out SaveResult result, int? overrideIndex = null)
    {
      // This overload saves the current save and needs one to be loaded.
      SaveManager.saveState.Save(type, out result, overrideIndex);
      if (result.state == SaveResult.STATE.FAIL)
        return;
      SaveManager.RefreshSaveStates();
    }

    public static void Delete(SaveState saveState)
    {
      if (saveState == null)
        return;
      // Null is ignored. Otherwise all of the save's data is deleted and the slots are rescanned.
      saveState.Delete(SaveState.SAVE_DATA.ALL);
      SaveManager.RefreshSaveStates();
    }

    public static SaveState Get() => SaveManager.saveState;

    private static SaveState Create(int index)
    {
      SaveState.Data.TYPE type = SaveState.Data.TYPE.NORMAL;
      // The type follows from the index: -1000 gives REPORT, autosave indices give AUTOSAVE, and
      // anything else gives NORMAL.
      if (index == -1000)
        type = SaveState.Data.TYPE.REPORT;
      else if (SaveUtils.IsIndexAutosave(index))
        type = SaveState.Data.TYPE.AUTOSAVE;
      return SaveState.Create(index, type);
    }

    [CanBeNull]
    public static SaveState Get(int index)
    {
      if (index == -1000)
        return SaveManager.saveStateReport;
      if (SaveUtils.IsIndexAutosave(index))
      {
        // Autosaves are matched by their stored data.index, not by slot position.
        foreach (SaveState autoSaveState in SaveManager.autoSaveStates)
        {
          if (autoSaveState != null && autoSaveState.data.index == index)
            return autoSaveState;
        }
        return (SaveState) null;
      }
      // Normal indices past the end of the list return null, as do gaps.
      return index >= SaveManager.saveStates.Count ? (SaveState) null : SaveManager.saveStates[index];
    }

    /// <summary>
    /// Autosaves come first, then normal saves, with empty slots skipped. The lists are read
    /// lazily, so a rescan during iteration affects the result.
    /// </summary>
    public static IEnumerable<SaveState> GetAllSaveStates()
    {
      foreach (SaveState saveState in SaveManager.autoSaveStates)
      {
        if (saveState != null)
          yield return saveState;
      }
      foreach (SaveState saveState in SaveManager.saveStates)
      {
        if (saveState != null)
          yield return saveState;
      }
    }

    public static IEnumerable<SaveState> GetAutoSaveStates()
    {
      foreach (SaveState saveState in SaveManager.autoSaveStates)
      {
        if (saveState != null)
          yield return saveState;
      }
    }

    /// <summary>
    /// Returns the first gap, or Count when there are none. This matches the slot New would fill.
    /// </summary>
    public static int GetLastUnusedIndex()
    {
      for (int index = 0; index < SaveManager.saveStates.Count; ++index)
      {
        if (SaveManager.saveStates[index] == null)
          return index;
      }
      return SaveManager.saveStates.Count;
    }

    public static string GetNewSaveDefaultName()
    {
      // The number shown is one-based. For example, slots [s0, null] give index 1, which is
      // displayed as 2.
      return I2LocalizationManager.Format(ScriptLocalization.Game.SaveStateDefaultName, new object[] { (object) (SaveManager.GetLastUnusedIndex() + 1) });
    }
  }
}
