/*
 * Event screen context. It yields a selection saver first, then a behaviour that picks the event's
 * first option, then the controller helper with skin 2. The helper shows navigate on the left
 * stick in slot 8 and confirm on submit in slot 1.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextExplorationEvent : GameContext<GameContextExplorationEvent>
    {
        public GameContextExplorationEvent()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourSelectableSave();
            yield return new GameContextBehaviourEventPickFirstOption();

            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_2)
                .SetAction8(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
                .SetAction1(ScriptLocalization.DlcHeretek.ActionConfirm , I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
        }
    }
}
