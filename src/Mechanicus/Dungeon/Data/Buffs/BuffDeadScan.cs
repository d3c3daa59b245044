/*
 * This singleton buff has no data of its own. Its only behaviour is to supply a
 * TaskBuffDeadScanHit when its hit trigger fires.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    public class BuffDeadScan : Buff, IBuffSingleton, IBuffTriggerHit
    {
        public override object Clone()
        {
            var buff = base.Clone() as BuffDeadScan;
            return buff;
        }
        ITaskBuffHit IBuffTriggerHit.GetTask()
        {
            return new TaskBuffDeadScanHit();
        }
    }
}
