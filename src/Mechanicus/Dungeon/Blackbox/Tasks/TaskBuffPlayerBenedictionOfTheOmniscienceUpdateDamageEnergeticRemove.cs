/*
 * Reverses the add task by running a nested TaskINodeBuffableRemove for the same GetBuff result
 * and waiting for it to finish.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergeticRemove : TaskBuff<BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic>
    {
        #region Override Methods
        public override IEnumerator Execute()
        {
            yield return Execute(new TaskINodeBuffableRemove(nodeBuffable, buff.GetBuff()));
        }
        #endregion
    }
}
