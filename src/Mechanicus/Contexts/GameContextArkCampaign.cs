/*
 * Context for the ark campaign that yields three behaviours in order: a controller helper using
 * skin 1 with Close on the cancel action, then ark tech and ark cohort navigation on left and
 * right shoulder 1. The iterator is lazy, so each behaviour is created only when the caller
 * enumerates to it.
 */
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.UI;

namespace Mechanicus.Contexts
{
    public class GameContextArkCampaign : GameContext<GameContextArkCampaign>
    {
        // <summary> 
        // GameContext API
        // </summary>
        protected override System.Collections.Generic.IEnumerable<GameContextBehaviour>
            SetupBehaviours()
        {
            // G_CANCEL is the action whose label I2LocalizationConfig resolves through its global
            // parameter table.
            yield return new GameContextBehaviourControllerHelperOpen()
               .SetSkin(ControllerHelper.SKIN.SKIN_1).SetAction1(
                    I2.Loc.ScriptLocalization.UI.BtnClose
                    , I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
            
            yield return new GameContextBehaviourGoToArkTech(
                ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);
            
            yield return new GameContextBehaviourGoToArkCohort(
                ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
        }
    }
}
