using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A killed node that can be brought back lies knocked out instead of leaving the board. A
    /// necron starts the countdown of its reanimation (shortened by the necron player's buffs) and
    /// its model shows it waiting to rise; any other side's unit waits to be revived, with no
    /// countdown of its own.
    /// </summary>
    public class TaskINodeDestroyableKnockOut : TaskItem<INodeDestroyable>
    {
        public TaskINodeDestroyableKnockOut(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            bool isNecron = DungeonManager.GetNecron() != null && item.GetNodePlayer() == DungeonManager.GetNecron();
            int countdown = isNecron ? BattleGameplayConfig.GetNbTurnToReanimateNecrons() : 0;

            AddAction(new ActionINodeDestroyableKnockoutRefresh(item, countdown));

            Node node = item.Get();
            if (node == null || node.nodeRenderer == null)
            {
                yield break;
            }

            NodeRendererNecronRevivable necronRenderer = node.nodeRenderer.Get<NodeRendererNecronRevivable>();
            if (necronRenderer != null)
            {
                AppendStep(new StepNodeRendererNecronRevivableDead(necronRenderer));

                VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
                if (library != null && library.necronDeathReviveState != null)
                {
                    AppendStep(new StepVFXPlay<VFX>(library.necronDeathReviveState, item.GetCenterPosition()).SetParent(node.transform));
                }
            }
        }

        protected override string AddToStringInfo()
        {
            return item != null ? "countdown: " + item.ReviveCountdown : string.Empty;
        }
    }
}
