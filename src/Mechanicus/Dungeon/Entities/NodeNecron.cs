/*
 * Generic base that puts a necron unit into the battle. RefreshSearch adds the unit to the Search
 * lists of buffable and destroyable nodes, and Despawn takes it out again. Initialize hands the
 * node to its data, which builds the attributes, skills and equipment for it and fills its life.
 * Every destroyable and buffable query then reads that data: life, armour, flags, revive count and
 * buffs.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Base of the necron units: destroyable and buffable, made of living metal and revived once
    /// by their reanimation protocol.
    /// </summary>
    public abstract class NodeNecron<TData, TEntity, TNode> :
        NodeControllable<TData, TEntity, NecronDataBase, TNode>, INodeDestroyable, INodeBuffable
        where TData : NodeNecronData<TNode, TEntity, TData>, new()
        where TEntity : EntityControllable<NecronDataBase, TNode>
        where TNode : NodeNecron<TData, TEntity, TNode> {

        /// <summary>
        /// The base registration runs first. The two lists added to here are the same two that
        /// Despawn removes from, so a change on one side needs the same change on the other.
        /// </summary>
        public override void RefreshSearch() {
            base.RefreshSearch();
            Search.INodeBuffables.Add(this);
            Search.INodeDestroyables.Add(this);
        }

        protected override void Prepare() {
        }

        protected override void Initialize() {
            // The cast holds because each concrete necron passes its own class as TNode. The data
            // binds its skills and equipment to this node.
            data.Initialize((TNode) this);
        }

        protected override bool CanUseTacticalPoint() {
            return false;
        }

        protected override void Despawn() {
            Search.INodeBuffables.Remove(this);
            Search.INodeDestroyables.Remove(this);
        }

        public override string GetName() {
            return data.GetName();
        }

        EntityLife INodeDestroyable.GetLife() {
            return data.life;
        }

        /// <summary>
        /// Read from the data asset; 0 when the entity or its data is missing.
        /// </summary>
        int INodeDestroyable.GetRandomHpDamageWhenInit() {
            return data.entity != null && data.entity.baseData != null ? data.entity.baseData.randomHpDamage : 0;
        }

        /// <summary>
        /// The rounded maximum of the armour attribute that matches the data asset's armour type; 0
        /// for a unit without armour.
        /// </summary>
        int INodeDestroyable.GetArmorWhenInit() {
            return data.GetArmor();
        }

        EntityControllableDataBase.ARMOR_TYPE INodeDestroyable.GetArmorTypeWhenInit() {
            return data.GetArmorType();
        }

        bool INodeDestroyable.IsDestroyable() {
            return data.isActive;
        }

        /// <summary>
        /// A unit whose data says it revives (or that carries the reanimation protocol) is
        /// knocked out instead of destroyed, once. The kill takes its buffs off before asking, so
        /// the data decides for the rank and file.
        /// </summary>
        bool INodeDestroyable.IsReviveable() {
            // Example: a fresh unit with isRevivable has revivedTimes 0 and revives. Revive raises
            // the count to 1, so the next kill is final.
            if (data.revivedTimes > 0)
                return false;
            return data.isRevivable || data.buffs.Get<BuffReanimationProtocolBeginTurn>() != null;
        }

        bool INodeDestroyable.IsMetalic() {
            return data.isMetalic;
        }

        bool INodeDestroyable.HasBlood() {
            return data.hasBlood;
        }

        void INodeDestroyable.Revive() {
            data.revivedTimes++;
        }

        void INodeDestroyable.Die() {
        }

        bool INodeDestroyable.CanDespawn() {
            return true;
        }

        int INodeDestroyable.GetRevivedTimes() {
            return data.revivedTimes;
        }

        /// <summary>
        /// Kept in the data, so the countdown is serialized together with the rest of the unit's
        /// state.
        /// </summary>
        int INodeDestroyable.ReviveCountdown {
            get { return data.reviveCountdown; }
            set { data.reviveCountdown = value; }
        }

        /// <summary>
        /// Lazy: it yields nothing when the unit has no renderer, and otherwise the renderer's hit
        /// points.
        /// </summary>
        IEnumerable<Transform> INodeDestroyable.GetHitPoints() {
            NodeRenderer3D nodeRenderer = GetNodeRenderer();
            if (nodeRenderer == null) {
                yield break;
            }
            foreach (Transform point in nodeRenderer.GetPoints(Engine3DConfigPoint.POINT_HIT_CONTAINS)) {
                yield return point;
            }
        }

        /// <summary>
        /// The pivot stands in when the model has no hit point.
        /// </summary>
        Transform INodeDestroyable.GetDefaultHitPoint() {
            Transform point = ((INodeDestroyable) this).GetHitPoints().FirstOrDefault();
            return point != null ? point : GetPivot();
        }

        /// <summary>
        /// Necrons give no disintegration task. The kill and disintegrate actions below are new
        /// default objects on each call.
        /// </summary>
        ITaskINodeDestroyable INodeDestroyable.GetTaskDisintegrated() {
            return null;
        }

        ActionINodeDestroyableKilled INodeDestroyable.GetActionKill() {
            return new ActionINodeDestroyableKilledDefault(this);
        }

        ActionINodeDestroyableDisintegrate INodeDestroyable.GetActionDisintegrate() {
            return new ActionINodeDestroyableDisintegrateDefault(this);
        }

        BuffContainer INodeBuffable.GetBuffs() {
            return data.buffs;
        }
    }
}
