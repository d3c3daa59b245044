/*
 * Runs after the buffed node makes a base attack and clears or spends its buffs. The two
 * damage-update buffs are removed only when the skill's damage type matches theirs. The iron-soul
 * and both armor-break buffs are always removed. The electromancer buff loses one charge and is
 * removed at zero. Every one of these removals runs as a nested TaskNodePlayerBuffRemove on the
 * Mechanicus. Other buffs set to decrease per base attack lose a turn through DecreaseTurn, which
 * queues an end-turn action and removes the buff once its turn count reads zero.
 */
using System.Collections;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeBuffableEndBaseAttack : TaskItem<INodeBuffable>
    {
        /// <summary>
        /// The skill just used; its damage type decides whether the two damage-update buffs are
        /// consumed.
        /// </summary>
        private readonly Data.Skills.ISkill skill;

        public TaskINodeBuffableEndBaseAttack(INodeBuffable nodeBuffable, Data.Skills.ISkill skill) : base(nodeBuffable)
        {
            this.skill = skill;
        }

        public override IEnumerator Execute()
        {
            // With no buffable node there are no buffs to walk, so the task finishes without
            // queuing anything.
            if (item == null)
                yield break;

            foreach (Buff buff in item.GetBuffs().Gets())
            {
                // A physical damage buff is spent only by a physical skill; an energetic skill
                // leaves it for a later attack.
                if (buff is BuffPlayerCantOfTheCraftUpdateDamagePhysical && skill.GetDamageType() ==
                    DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL)
                {
                    yield return Execute(
                        new TaskNodePlayerBuffRemove(
                            DungeonManager.GetMechanicus(), buff));
                }
                else if (buff is BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic &&
                         skill.GetDamageType() == DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC)
                {
                    yield return Execute(
                        new TaskNodePlayerBuffRemove(
                            DungeonManager.GetMechanicus(), buff));
                }
                else if (buff is BuffPlayerIncantationOfTheIronSoulUpdateDamage)
                {
                    yield return Execute(
                        new TaskNodePlayerBuffRemove(
                            DungeonManager.GetMechanicus(), buff));
                }
                else if (buff is BuffPlayerLitanyOfTheElectromancerIgnoreArmor bLitanyElect)
                {
                    // Looks up the Mechanicus's own instance of this buff, matched by the one
                    // found on the node; if the Mechanicus has none, the buff is skipped and
                    // nothing is spent.
                    BuffPlayerLitanyOfTheElectromancerIgnoreArmor buffPlayer =
                        ((INodeBuffable)DungeonManager.GetMechanicus()).GetBuffs().Get<BuffPlayerLitanyOfTheElectromancerIgnoreArmor>(
                            bLitanyElect);
                    if (buffPlayer == null)
                        continue;

                    // Counts remaining attacks, for example 2 becomes 1 and the buff stays, while
                    // 1 becomes 0 and the buff is removed below.
                    buffPlayer.nbAttack--;

                    if (buffPlayer.nbAttack <= 0)
                    {
                        yield return Execute(
                            new TaskNodePlayerBuffRemove(
                                DungeonManager.GetMechanicus(), buffPlayer));
                    }
                }
                else if (buff is BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor)
                {
                    yield return Execute(
                        new TaskNodePlayerBuffRemove(
                            DungeonManager.GetMechanicus(), buff));
                }
                else if (buff is BuffPlayerShroudpsalmBreakEnergyArmor)
                {
                    yield return Execute(
                        new TaskNodePlayerBuffRemove(
                            DungeonManager.GetMechanicus(), buff));
                }
                else
                {
                    // A turn count of -1 marks a buff that never counts down, so it is neither
                    // decreased nor removed.
                    if (buff.nbTurn == -1)
                        continue;

                    // Only buffs that count down per base attack are handled here; TURN and
                    // FULL_TURN buffs are left to the end-of-turn tasks.
                    if (buff.decreaseBehaviour == Buff.DECREASE_BEHAVIOUR.BASE_ATTACK)
                        yield return DecreaseTurn(item, buff);
                }
            }
        }

        IEnumerator DecreaseTurn(INodeBuffable nodeBuffable, Buff buff)
        {
            AddAction(
                new Actions.ActionINodeBuffableEndTurn(nodeBuffable, buff));

            // The check runs after the end-turn action is queued; only a buff whose nbTurn is
            // exactly zero at that point goes on to removal.
            if (buff.nbTurn > 0 || buff.nbTurn < 0)
                yield break;

            // The instance number is passed so that only this stacked instance is removed.
            yield return Execute(
                new TaskINodeBuffableRemove(
                    nodeBuffable, buff, buff.instanceNumber));
        }
    }
}
