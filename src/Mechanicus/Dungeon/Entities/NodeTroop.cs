/*
 * Gives every deployable troop the same battle-map behaviour, with the troop's saved data as the
 * one source of its state. RefreshSearch and Despawn add and remove the troop from the same two
 * lookup lists. The destroyable and buffable calls read life, armour, buffs and revive counters
 * from that data. Save settings decide whether tactical points may be used. TNode is the concrete
 * troop type, so the data can be initialized with it.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Base of the troops the player deploys from the ark (skitarii, sicarians, kataphron,
    /// kastelan robot): destroyable and buffable, paid in cognition points when deployed, and
    /// destroyed for good when killed.
    /// </summary>
    public abstract class NodeTroop<TData, TEntity, TDataBase, TNode> :
        NodeControllable<TData, TEntity, TDataBase, TNode>, INodeDestroyable, INodeBuffable
        where TData : NodeTroopData<TDataBase, TNode, TEntity, TData>, new()
        where TEntity : EntityControllable<TDataBase, TNode>
        where TDataBase : EntityControllableDataBase
        where TNode : NodeTroop<TData, TEntity, TDataBase, TNode> {

        /// <summary>
        /// The base registration runs first. Despawn removes the troop from exactly these two
        /// lists, so any list added here must also be removed there.
        /// </summary>
        public override void RefreshSearch() {
            base.RefreshSearch();
            Search.INodeBuffables.Add(this);
            Search.INodeDestroyables.Add(this);
        }

        protected override void Prepare() {
        }

        protected override void Initialize() {
            // The cast always holds, because TNode is constrained to derive from this class; the
            // data then keeps the concrete troop type.
            data.Initialize((TNode) this);
        }

        protected override bool CanUseTacticalPoint() {
            // When no save, ark or settings are loaded, tactical points are allowed; otherwise
            // they are allowed only while the ExtraMovement setting is non-zero.
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null) {
                return true;
            }
            return SaveManager.Get().dataArk.Settings.ExtraMovement != 0;
        }

        protected override void Despawn() {
            Search.INodeBuffables.Remove(this);
            Search.INodeDestroyables.Remove(this);
        }

        public override string GetName() {
            return data.GetName();
        }

        public override int GetDeploymentCognitionCost() {
            // NodeTroopData.Setup fills this value from the data asset, so it is 0 until Setup has
            // run.
            return data.cognitionPointCostDeployment;
        }

        EntityLife INodeDestroyable.GetLife() {
            return data.life;
        }

        int INodeDestroyable.GetRandomHpDamageWhenInit() {
            // Gives 0 when the entity or its base data is missing.
            return data.entity != null && data.entity.baseData != null ? data.entity.baseData.randomHpDamage : 0;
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

        bool INodeDestroyable.IsReviveable() {
            // At most one revive: after the first Revive, revivedTimes goes from 0 to 1, and this
            // returns false whatever isRevivable says.
            if (data.revivedTimes > 0)
                return false;
            return data.isRevivable;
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
            // Unlike the techpriest, a killed troop may always be removed from the map.
            return true;
        }

        int INodeDestroyable.GetRevivedTimes() {
            return data.revivedTimes;
        }

        int INodeDestroyable.ReviveCountdown {
            get { return data.reviveCountdown; }
            set { data.reviveCountdown = value; }
        }

        IEnumerable<Transform> INodeDestroyable.GetHitPoints() {
            NodeRenderer3D nodeRenderer = GetNodeRenderer();
            // With no renderer the sequence is empty, so GetDefaultHitPoint falls back to the
            // pivot.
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

        ITaskINodeDestroyable INodeDestroyable.GetTaskDisintegrated() {
            // Null means the troop has no disintegration task of its own.
            return null;
        }

        ActionINodeDestroyableKilled INodeDestroyable.GetActionKill() {
            return new ActionINodeDestroyableKilledDefault(this);
        }

        ActionINodeDestroyableDisintegrate INodeDestroyable.GetActionDisintegrate() {
            return new ActionINodeDestroyableDisintegrateDefault(this);
        }

        BuffContainer INodeBuffable.GetBuffs() {
            // The container is created anew in NodeTroopData.Initialize, so buffs do not carry
            // over into a new battle.
            return data.buffs;
        }
    }
}
