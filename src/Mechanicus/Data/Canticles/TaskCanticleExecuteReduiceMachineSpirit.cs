using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.Canticles
{
    /// <summary>
    /// Calms the machine spirit of every equipment of the units the canticle targets by
    /// reduiceMachineSpirit points. Skills switch back from their angry variant when their unit
    /// next takes control.
    /// </summary>
    [Serializable]
    public class TaskCanticleExecuteReduiceMachineSpirit : TaskCanticleExecute
    {
        public int reduiceMachineSpirit = 1;

        protected override IEnumerator OnExecute()
        {
            if (reduiceMachineSpirit <= 0)
            {
                yield break;
            }

            foreach (INodeDestroyable target in new List<INodeDestroyable>(GetTargets()))
            {
                IEquipable equipable = target as IEquipable;
                if (equipable == null)
                {
                    continue;
                }

                foreach (IEquipment equipment in equipable.GetEquipedEquipments())
                {
                    EquipmentBehaviourMachineSpiritData machineSpiritData = equipment.GetData<EquipmentBehaviourMachineSpiritData>();
                    if (machineSpiritData == null)
                    {
                        continue;
                    }

                    machineSpiritData.Decrease(reduiceMachineSpirit);
                }
            }

            yield break;
        }
    }
}
