/*
 * Strips the machine spirit from a techpriest's equipment: each piece carrying an
 * EquipmentBehaviourMachineSpirit loses that behaviour and its matching data entry, and pieces
 * without it stay unchanged.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

public class TaskBuffNoMachineSpiritAdd<T> : TaskBuff<T> where T : Buff
{
    public TaskBuffNoMachineSpiritAdd() { }

    public override IEnumerator Execute()
    {
        // Equipment is read through the NodeTechpriest cast, so the buffed node is expected to be
        // a techpriest.
        var nodeTechpriest = nodeBuffable as NodeTechpriest;
        foreach (var equipment in nodeTechpriest.data.equipments.Gets())
        {
            var equipmentBehaviourMachineSpirit = equipment.Get<EquipmentBehaviourMachineSpirit>();
            if (equipmentBehaviourMachineSpirit != null)
            {
                equipment.RemoveBehaviour<EquipmentBehaviourMachineSpirit>();
                equipment.RemoveBehaviourData<EquipmentBehaviourMachineSpiritData>();
            }
        }
        yield break;
    }
}
