/*
 * Assigns a tech-priest as the servoskull's owner. If the servoskull carries equipment, it also
 * adds a noosphere radius attribute taken from that equipment's servoskull behaviour. ManageSteps
 * queues a follow-start step whether or not equipment was found.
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
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Attributes;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeServoskullSetOwner : ActionItem<NodeServoskull>
    {
        NodeTechpriest techpriest;

        public ActionNodeServoskullSetOwner(NodeServoskull node, NodeTechpriest techpriest) : base(node) {
            this.techpriest = techpriest;
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectNodeServoskullSetOwner(item, techpriest));

            IEquipment equipment = item.data.GetEquipment();
            // Without equipment the owner change still applies; only the attribute is skipped.
            if (equipment == null) { return; }
            // The result is used without a null check, so equipment reaching this line must carry
            // an EquipmentBehaviourServoskull.
            EquipmentBehaviourServoskull equipmentBehaviourServoskull = equipment.Get<EquipmentBehaviourServoskull>();
            Apply(new GameEffectIAttributableAddAttribute(item, new AttributeNoosphereRadius(equipmentBehaviourServoskull.GetNoosphereRadius())));
        }

        public override void ManageSteps()
        {
            AppendStep(new StepNodeServoskullStartFollow(item));
        }
    }
}
