/*
 * Base for a dialog choice button: it stores the choice data, and GetSoundEvent picks the click
 * sound from it. The static didClick flag is shared by every choice button, so the first accepted
 * click blocks all the others until a later Initialize resets it.
 */
using ZenveVik.AssetLibrary;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Saves;
using Mechanicus.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI {
    public abstract class UIExploEventAction : UIStateButton {
        /// <summary>
        /// Static, so it is one flag for all buttons on screen, not one per button.
        /// </summary>
        protected static bool didClick;

        protected DungeonEventDialogActionInfo dungeonEventDialogActionInfo;

        /// <summary>
        /// The object given controller focus when this button is first or is selected by the panel.
        /// </summary>
        public GameObject buttonToSelect;

        /// <summary>
        /// Subclasses store the data and set up visuals; index is the 1-based position in the
        /// shuffled list.
        /// </summary>
        public abstract void Initialize(DungeonEventDialogActionInfo dungeonEventDialogActionInfo, int index);

        /// <summary>
        /// Priority order: no data, then the choice's own sound, then any cinematic, fight or
        /// damaged action in that order, then the count of bonus against malus actions; a cinematic
        /// therefore wins even when a fight action is listed before it.
        /// </summary>
        protected string GetSoundEvent() {
            if (dungeonEventDialogActionInfo == null) {
                return "event:/UI/UI_EXPLORATION/M_EXPLO_Bouton_Continue";
            }

            if (!string.IsNullOrEmpty(dungeonEventDialogActionInfo.eventDialogChoice.fmodEventClick)) {
                return dungeonEventDialogActionInfo.eventDialogChoice.fmodEventClick;
            }

            foreach (DungeonEventDialogAction dungeonEventDialogAction in DungeonEventDialogAction.GetActions(dungeonEventDialogActionInfo.eventDialogChoice.actions)) {
                if (dungeonEventDialogAction.GetActionType() == DungeonEventDialogAction.TYPE.CINEMATIC) {
                    return "event:/UI/UI_EXPLORATION/M_EXPLO_Reponse_CINEMATIQUE";
                }
            }

            foreach (DungeonEventDialogAction dungeonEventDialogAction2 in DungeonEventDialogAction.GetActions(dungeonEventDialogActionInfo.eventDialogChoice.actions)) {
                if (dungeonEventDialogAction2.GetActionType() == DungeonEventDialogAction.TYPE.FIGHT) {
                    return "event:/UI/UI__SFX_Bouton_PLAY_DEPLOY_FIGHT";
                }
            }

            foreach (DungeonEventDialogAction dungeonEventDialogAction3 in DungeonEventDialogAction.GetActions(dungeonEventDialogActionInfo.eventDialogChoice.actions)) {
                if (dungeonEventDialogAction3.GetActionType() == DungeonEventDialogAction.TYPE.DAMAGED) {
                    return "event:/UI/UI_EXPLORATION/M_EXPLO_Reponse_NEUTRE_Avec_DegatPhysique";
                }
            }

            // Example: two bonus and one malus gives the bonus sound; one of each gives the
            // neutral sound; none of either falls through to the default.
            int nbBonus = 0;
            int nbMalus = 0;
            foreach (DungeonEventDialogAction dungeonEventDialogAction4 in DungeonEventDialogAction.GetActions(dungeonEventDialogActionInfo.eventDialogChoice.actions)) {
                if (dungeonEventDialogAction4.GetActionType() == DungeonEventDialogAction.TYPE.BONUS) {
                    nbBonus++;
                }

                if (dungeonEventDialogAction4.GetActionType() == DungeonEventDialogAction.TYPE.MALUS) {
                    nbMalus++;
                }
            }

            if (nbBonus > nbMalus) {
                return "event:/UI/UI_EXPLORATION/M_EXPLO_Reponse_BONUS";
            }

            if (nbMalus > nbBonus) {
                return "event:/UI/UI_EXPLORATION/M_EXPLO_Reponse_MALUS";
            }

            if (nbMalus != 0 && nbMalus == nbBonus) {
                return "event:/UI/UI_EXPLORATION/M_EXPLO_Reponse_NEUTRE_Sans_DegatPhysique";
            }

            return "event:/UI/UI_EXPLORATION/M_EXPLO_Bouton_Continue";
        }

        public DungeonEventDialogActionInfo GetInfo() {
            return dungeonEventDialogActionInfo;
        }
    }
}
