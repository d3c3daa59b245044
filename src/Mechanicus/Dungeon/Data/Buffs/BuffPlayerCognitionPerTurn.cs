/*
 * This player-only buff reacts at the start of each of its owner's turns. It supplies a generic
 * cognition-increase task that is typed to this class and seeded with cognitionPerTurn.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Ajoute un montant de cognition a chaque debut de tour
    /// </summary>
    public class BuffPlayerCognitionPerTurn : BuffPlayerOnly, IBuffPlayerTriggerBeginTurnOwner
    {
        public int cognitionPerTurn; 

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerCognitionPerTurn;
            buff.cognitionPerTurn = cognitionPerTurn; 
            return buff;
        }

        public ITaskBuff GetTask()
        {
            // The amount is passed in when the task is created. A later change to cognitionPerTurn
            // affects only tasks made after it.
            return new TaskBuffPlayerIncreaseCognition<BuffPlayerCognitionPerTurn>(cognitionPerTurn);
        }
    }
}
