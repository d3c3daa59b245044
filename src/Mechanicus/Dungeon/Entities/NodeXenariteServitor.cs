/*
 * A scene component for the servitor enemy. It joins the shared buffable and destroyable lists in
 * RefreshSearch and leaves them in Despawn, and it answers INodeDestroyable and INodeBuffable
 * queries by reading its data object. Compared with the boss it has no sound or per-frame update,
 * and revival depends on a data flag rather than a buff. Prepare does nothing and tactical points
 * are always refused.
 */
using Mechanicus.Data.Entities;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using static Mechanicus.Dungeon.Config.Search;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    [RequireComponent(typeof(Node))]
    public sealed class NodeXenariteServitor :
        NodeControllable<NodeXenariteServitorData, XenariteServitor, XenariteServitorDataBase, NodeXenariteServitor>, INodeDestroyable,
        INodeBuffable {

        /// <summary>
        /// The node is added after the base refresh, and Despawn removes it from both lists again.
        /// </summary>
        public override void RefreshSearch() {
            base.RefreshSearch();
            INodeBuffables.Add(this);
            INodeDestroyables.Add(this);
        }

        /// <summary>
        /// Has no sound events or other objects to build before initialization.
        /// </summary>
        protected override void Prepare() {
        }

        protected override void Initialize() {
            data.Initialize(this);
        }

        protected override bool CanUseTacticalPoint() {
            return false;
        }

        protected override void Despawn() {
            INodeBuffables.Remove(this);
            INodeDestroyables.Remove(this);
        }

        string INodeDestroyable.GetName() {
            return data.GetName();
        }

        EntityLife INodeDestroyable.GetLife() {
            return data.life;
        }

        int INodeDestroyable.GetRandomHpDamageWhenInit() {
            return data.entity.baseData.randomHpDamage;
        }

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
        /// Revival is allowed once, and only if data.isRevivable is true. For example, isRevivable
        /// true with revivedTimes 0 gives true, and revivedTimes 1 gives false.
        /// </summary>
        bool INodeDestroyable.IsReviveable() {
            if (data.revivedTimes > 0)
                return false;
            return data.isRevivable;
        }

        bool INodeDestroyable.IsMetalic() {
            return false;
        }

        bool INodeDestroyable.HasBlood() {
            return data.hasBlood;
        }

        /// <summary>
        /// Raises revivedTimes, which IsReviveable then reads to block a second revival.
        /// </summary>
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
        /// Both accessors go straight to data.reviveCountdown, so external code can set and read
        /// the countdown directly.
        /// </summary>
        int INodeDestroyable.ReviveCountdown {
            get { return data.reviveCountdown; }
            set { data.reviveCountdown = value; }
        }

        IEnumerable<Transform> INodeDestroyable.GetHitPoints() {
            foreach (Transform point in this.Node.nodeRenderer.GetPoints("_HIT_")) {
                yield return point;
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the renderer exposes no "_HIT_" points.
        /// </summary>
        Transform INodeDestroyable.GetDefaultHitPoint() {
            return ((INodeDestroyable) this).GetHitPoints().First();
        }

        /// <summary>
        /// Returns null, so this node provides no disintegration task.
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

        string INodePlayable.GetName() {
            return data.GetName();
        }

    }
}
