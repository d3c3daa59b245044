using System.Collections;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Brings a knocked-out node back: it gets its health back (the given amount, or all of it),
    /// the node counts one more revival, its countdown is cleared and its model stands lit again.
    /// A node that is not dead is left as it is.
    /// </summary>
    public class TaskINodeDestroyableRevive : TaskItem<INodeDestroyable>
    {
        /// <summary>
        /// Health given back; 0 or less gives the whole health.
        /// </summary>
        private readonly int heal;

        public TaskINodeDestroyableRevive(INodeDestroyable nodeDestroyable, int heal = 0) : base(nodeDestroyable)
        {
            this.heal = heal;
        }

        public override IEnumerator Execute()
        {
            if (item == null || SearchAllConstraints.NotDead(item))
            {
                yield break;
            }

            EntityLife life = item.GetLife();
            if (life == null)
            {
                yield break;
            }

            int max = life.GetMax(EntityLife.TYPE.HEALTH);
            int health = heal > 0 ? Mathf.Min(heal, max) : max;
            life.Set(EntityLife.TYPE.HEALTH, Mathf.Max(1, health));

            item.Revive();

            AddAction(new ActionINodeDestroyableKnockoutRefresh(item, 0));

            Node node = item.Get();
            if (node != null && node.nodeRenderer != null)
            {
                NodeRendererNecronRevivable necronRenderer = node.nodeRenderer.Get<NodeRendererNecronRevivable>();
                if (necronRenderer != null)
                {
                    AppendStep(new StepCallMethod(necronRenderer.Revive));
                }

                NodeRendererXenariteBossRevivable bossRenderer = node.nodeRenderer.Get<NodeRendererXenariteBossRevivable>();
                if (bossRenderer != null)
                {
                    AppendStep(new StepCallMethod(bossRenderer.Revive));
                }
            }

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library != null)
            {
                VFX vfx = item.IsMechanicus() ? library.heal : library.healXenarite;
                if (vfx != null)
                {
                    AppendStep(new StepVFXPlay<VFX>(vfx, item.GetCenterPosition()));
                }
            }

            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));

            yield return Execute(new TaskINodeDestroyableUpdateLife(item));

            // A unit back on its feet may change the state of the objectives.
            yield return Execute(new TaskBattleGlobalRefresh());
        }

        protected override string AddToStringInfo()
        {
            return "heal: " + heal;
        }
    }
}
