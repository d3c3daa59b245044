/*
 * A buff constraint that accepts a NodeTechpriest only when none of its equipped items has a
 * customization behaviour that marks it as a melee weapon; any other node is rejected.
 */
using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs
{
    [Serializable]
    public class BuffConstraintNoMeleeWeapon : IBuffConstraint, ICloneable
    {
        #region METHODS

        object ICloneable.Clone() { return this; }

        bool IBuffConstraint.CanTarget(INodeBuffable nodeBuffable)
        {
            INodeControllable node = nodeBuffable as INodeControllable;
            if (node == null)
            {
                return false;
            }

            // Controllable nodes that are not a NodeTechpriest fail the constraint.
            var techPriest = node as NodeTechpriest;
            if (techPriest == null)
            {
                return false;
            }

            IEquipable equipable = techPriest;
            foreach (IEquipment eq in equipable.GetEquipedEquipments())
            {
                var behaviour = eq.Get<EquipmentBehaviourModelCustomizeTechpriest>();
                if (behaviour == null)
                {
                    // Equipment without EquipmentBehaviourModelCustomizeTechpriest cannot be
                    // classified, so it is skipped and does not block the buff.
                    continue;
                }
                if (behaviour.IsMeleeWeapon())
                {
                    return false;
                }
            }
            // Reached when no equipped item is a melee weapon, which includes having nothing
            // equipped.
            return true;
        }
        #endregion 
    }
}
