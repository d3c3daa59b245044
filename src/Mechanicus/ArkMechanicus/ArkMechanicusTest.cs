/*
 * Sets up save state when the hub scene is launched directly in the editor. ArkMechanicusManager
 * calls Test during its Start when it treats the run as a test. The inspector either configures a
 * new game or picks an existing hub save from a dropdown that GetProfileIds builds.
 */
using System.Collections.Generic;
using Mechanicus.Config;
using Mechanicus.Game;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechanicusTest : SerializedMonoBehaviour
    {
        [SerializeField]
        private bool newGame;

        [SerializeField]
        [ShowIf("newGame", true)]
        private int startNecronCooldown;

        [SerializeField]
        [HideIf("newGame", true)]
        [ValueDropdown("GetProfileIds")]
        private int profileIndex;

        [SerializeField]
        [ShowIf("newGame", true)]
        private GameNewSaveState.Data extraSettings = GameNewSaveState.Data.Default;

        private IList<ValueDropdownItem<int>> GetProfileIds()
        {
            // Refreshing first keeps the dropdown in step with the current save list each time the
            // inspector asks for it. Only saves in the ARK_MECHANICUS state are listed, labelled
            // by editor name, with their data.index as the value.
            SaveManager.RefreshSaveStates();
            SaveState[] saveStates = System.Linq.Enumerable.ToArray(SaveManager.GetAllSaveStates());
            ValueDropdownList<int> state = new ValueDropdownList<int>();
            for (int i = 0; i < saveStates.Length; i++)
            {
                if (saveStates[i].IsState(SaveState.Data.STATE.ARK_MECHANICUS))
                {
                    state.Add(saveStates[i].GetEditorName(), saveStates[i].data.index);
                }
            }
            // With no hub saves, newGame is forced on, so the inspector shows the new-game fields
            // instead.
            if (state.Count == 0) { newGame = true; }
            return state;
        }

        public void Test()
        {
            GameInitialize.InitializePlatform();

            Shader.SetGlobalColor("MechanicusPrimaryColor", GameplayConfig.marsPrimaryColor);
            Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GameplayConfig.marsPrimaryIntensity);
            Shader.SetGlobalColor("MechanicusSecondaryColor", GameplayConfig.marsSecondaryColor);

            // The meta game state is set before the save is created or loaded below.
            GameStateConfig.Current = GameStateConfig.meta;

            if (newGame)
            {
                GameNewSaveState.NewGame(extraSettings);
                if (extraSettings.skipTutorial)
                {
                    SaveManager.Get().dataArk.SkipTutorial();
                }
                // The real and virtual necron countdowns both start at the same inspector value.
                SaveManager.Get().dataArk.story.OverallNecronCountdown = startNecronCooldown;
                SaveManager.Get().dataArk.story.VirtualOverallNecronCountdown = startNecronCooldown;
            }
            else
            {
                SaveResult saveResult;
                // Loads the save whose index was picked in the dropdown.
                GameLoadSaveState.Load(profileIndex, out saveResult);
            }
        }
    }
}
