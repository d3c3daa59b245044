/*
 * Unlocks a blueprint for the player node as a pure rule change. The constructor stores the
 * blueprint, and ManageGameEffects applies one game effect carrying the player node and that
 * blueprint. ManageSteps queues nothing, so no animation or sound goes with the unlock.
 */
using UnityEngine;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Data.Customizations;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodePlayerUnlockBlueprint : ActionItem<NodePlayer>
    {
        readonly Blueprint blueprint;

        public ActionNodePlayerUnlockBlueprint(NodePlayer nodePlayer, Blueprint blueprint) : base(nodePlayer)
        {
            this.blueprint = blueprint;
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectNodePlayerUnlockBlueprint(item, blueprint));
        }

        public override void ManageSteps()
        {
            
        }
    }
}
