using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Ends the turn of a unit: the per-turn counters of its skills and equipment go back to 0
    /// (for the move skill, the distance moved too) and each skill cooldown runs down by one
    /// turn, so the unit starts its next turn fresh.
    /// </summary>
    public class GameEffectINodeControllableTurnEnd : GameEffect
    {
        private readonly INodeControllable nodeControllable;

        public GameEffectINodeControllableTurnEnd(INodeControllable nodeControllable)
        {
            this.nodeControllable = nodeControllable;
        }

        public override void Apply()
        {
            if (nodeControllable == null)
            {
                return;
            }

            SkillContainer skills = nodeControllable.GetSkills();
            if (skills != null)
            {
                foreach (ISkill skill in skills.GetAllSkills())
                {
                    SkillData data = skill != null ? skill.GetData() : null;
                    if (data == null)
                    {
                        continue;
                    }

                    data.nbUseInTurn = 0;
                    if (data.cooldown > 0)
                    {
                        data.cooldown--;
                    }

                    SkillBehaviourTag tag = skill.GetBehaviourTag();
                    if (tag != null && tag.Has(SkillBehaviourTag.TAG.MOVE))
                    {
                        data.nbUse = 0f;
                    }
                }
            }

            if (nodeControllable.GetEquipedEquipments() == null)
            {
                return;
            }

            foreach (IEquipment equipment in nodeControllable.GetEquipedEquipments())
            {
                EquipmentData data = equipment != null ? equipment.GetDefaultData() : null;
                if (data != null)
                {
                    data.nbUseInTurn = 0;
                }
            }
        }

        public override string ToString()
        {
            return base.ToString() + " " + nodeControllable;
        }
    }
}
