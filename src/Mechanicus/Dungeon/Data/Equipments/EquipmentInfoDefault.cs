/*
 * Default usability rule for equipment: runs the base class checks in a fixed order and reports
 * the first failure.
 */
using Mechanicus.Dungeon.Config;
using System;

namespace Mechanicus.Dungeon.Data.Equipments
{
    [Serializable]
    public class EquipmentInfoDefault : EquipmentInfo
    {
        /// <summary>
        /// The order decides which error is reported when several apply: use limit, then broken
        /// state, then item stock, then machine spirit. ERROR.NONE comes back only when every check
        /// passes.
        /// </summary>
        public override ActionErrorConfig.ERROR CanUse(Skills.ISkill skill)
        {
            var checkNbUseInTurn = CheckNbUseInTurn();
            if (checkNbUseInTurn != ActionErrorConfig.ERROR.NONE)
            {
                return checkNbUseInTurn;
            }

            var checkIsBroken = IsBroken();
            if (checkIsBroken != ActionErrorConfig.ERROR.NONE)
            {
                return checkIsBroken;
            }

            var checkHasItem = HasItem(skill);
            if (checkHasItem != ActionErrorConfig.ERROR.NONE)
            {
                return checkHasItem;
            }

            var checkMachineSpiritAngry = IsMachineSpiritAngry();
            if (checkMachineSpiritAngry != ActionErrorConfig.ERROR.NONE)
            {
                return checkMachineSpiritAngry;
            }

            return ActionErrorConfig.ERROR.NONE;
        }
    }
}
