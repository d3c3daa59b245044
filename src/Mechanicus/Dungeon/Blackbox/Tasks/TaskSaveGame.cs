using Mechanicus.ArkMechanicus;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public static class TaskSaveGame
    {
        /// <summary>
        /// Writes the exploration and battle state into the current save state before serialising
        /// it. The outcome is reported through result.
        /// </summary>
        public static void Save(SaveState.Data.TYPE type, int? index, out SaveResult result)
        {
            SaveState saveState = SaveManager.Get();

            if (saveState == null)
            {
                result = new SaveResult(SaveResult.STATE.FAIL, "No current savestate");
                return;
            }

            // Exploration is saved before battle, and both are saved before SaveManager.Save, so
            // the file holds current state.
            TaskExploSave.Save(saveState);
            TaskBattleSave.Save(saveState);

            SaveManager.Save(saveState, type, out result, index);
            if (result.state == SaveResult.STATE.FAIL)
                return;
        }

        public static void Autosave()
        {
            SaveState saveState = SaveManager.Get();

            if (saveState == null)
                return;

            // Ironman is checked before CanAutoSave, so Ironman saves happen even when CanAutoSave
            // is false.
            if (saveState.dataArk.Settings.IronmanMod)
            {
                AutosaveIronMan();
                return;
            }

            if (!SaveManager.CanAutoSave())
                return;

            SaveState saveStateAuto = SaveManager.GetAutosaveState();

            if (saveStateAuto == null)
                return;

            // The meta data is written into the separate autosave state, not the current one.
            ArkMechanicusManager.AutosaveMeta(saveStateAuto, false);

            TaskExploSave.Save(saveStateAuto);
            TaskBattleSave.Save(saveStateAuto);

            // The autosave keeps its own index and the AUTOSAVE type.
            SaveManager.Save(saveStateAuto, SaveState.Data.TYPE.AUTOSAVE, out SaveResult result, saveStateAuto.data.index);
            if (result.state == SaveResult.STATE.FAIL)
                return;
        }

        // Separated function for iron man mode, because we need to call this function even though Ironman mod is active
        private static void AutosaveIronMan()
        {
            SaveState saveState = SaveManager.Get();

            if (saveState == null)
                return;

            ArkMechanicusManager.AutosaveMeta(saveState, false);

            TaskExploSave.Save(saveState);
            TaskBattleSave.Save(saveState);

            // Ironman writes the current state as a NORMAL save at its own index, overwriting the
            // main slot rather than an autosave slot.
            SaveManager.Save(saveState, SaveState.Data.TYPE.NORMAL, out SaveResult result, saveState.data.index);
            if (result.state == SaveResult.STATE.FAIL)
                return;
        }
    }
}
