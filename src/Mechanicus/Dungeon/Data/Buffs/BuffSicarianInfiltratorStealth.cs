/*
 * This stealth variant adds no data. Its add trigger supplies a TaskBuffStealthAdd, and Clone only
 * casts the base copy to this type.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour stealth lié a un enemy
    /// </summary>
    public class BuffSicarianInfiltratorStealth : BuffStealth
    {
        public override object Clone()
        {
            var buff = base.Clone() as BuffSicarianInfiltratorStealth;
            return buff;
        }

        protected override ITaskBuff GetTriggerAddTask()
        {
            return new TaskBuffStealthAdd();
        }
    }
}
