/*
 * A scene component for the boss enemy. It joins the shared buffable and destroyable lists in
 * RefreshSearch and leaves them in Despawn, and it answers INodeDestroyable and INodeBuffable
 * queries by reading its data object: life, armor, blood, buffs and revive counters. It owns a
 * looping footstep FMOD event created in Prepare and stopped in OnDestroy. Through IFmodAttachable
 * it gives its position and a per-frame OnUpdate callback, which Update raises with
 * Time.deltaTime. Tactical points are always refused, and loading goes through a boss-specific
 * load task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using static Mechanicus.Dungeon.Config.Search;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Utils;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    [RequireComponent(typeof(Node))]
    public sealed class NodeXenariteBoss :
        NodeControllable<NodeXenariteBossData, XenariteBoss, XenariteBossDataBase, NodeXenariteBoss>, INodeDestroyable,
        INodeBuffable, ZenveVik.Utils.Fmod.IFmodAttachable {
        
        public FmodEventInstance sfxMoveEvent;
        
        
        [SerializeField] private Transform defaultSearchPoint;

        /// <summary>
        /// Private backing delegate for the explicit IFmodAttachable.OnUpdate event. Update invokes
        /// it once per frame only when it has subscribers.
        /// </summary>
        private Action<float> OnUpdate;

        private void Update() {
            OnUpdate?.Invoke(Time.deltaTime);
        }

        public override void RefreshSearch() {
            base.RefreshSearch();
            // The node is added after the base refresh, and Despawn removes it from both lists
            // again.
            INodeBuffables.Add(this);
            INodeDestroyables.Add(this);
        }

        protected override void Prepare() {
            // Passes this node as the IFmodAttachable that the sound instance is tied to.
            sfxMoveEvent = new FmodEventInstance("event:/ANIMATIONS_PERSONNAGES/EPSILIUS/M_Anim_EPSILUS_Pas_Loop", this);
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Guards against OnDestroy running when Prepare never created the event.
            if (sfxMoveEvent != null)
            {
                sfxMoveEvent.Stop(0.3f);
            }
        }

        protected override Transform GetDefaultSearchPoint() {
            return defaultSearchPoint;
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
        /// Revival needs BuffReanimationProtocolBeginTurn to be present and no earlier revival.
        /// Revive increments revivedTimes, so after one revival this returns false even while the
        /// buff remains.
        /// </summary>
        bool INodeDestroyable.IsReviveable() {
            var buffRevive = data.buffs.Get<BuffReanimationProtocolBeginTurn>();
            if (buffRevive == null)
                return false;
            if (data.revivedTimes > 0)
                return false;
            return true;
        }

        bool INodeDestroyable.IsMetalic() {
            return false;
        }

        bool INodeDestroyable.HasBlood() {
            return data.hasBlood;
        }

        void INodeDestroyable.Revive() {
            data.revivedTimes++;
        }

        /// <summary>
        /// Nothing extra happens on death here; the kill itself is represented by the action from
        /// GetActionKill.
        /// </summary>
        void INodeDestroyable.Die() {
        }

        bool INodeDestroyable.CanDespawn() {
            return true;
        }

        int INodeDestroyable.GetRevivedTimes() {
            return data.revivedTimes;
        }

        int INodeDestroyable.ReviveCountdown {
            get { return data.reviveCountdown; }
            set { data.reviveCountdown = value; }
        }

        /// <summary>
        /// Lazily yields the renderer points found under the "_HIT_" key.
        /// </summary>
        IEnumerable<Transform> INodeDestroyable.GetHitPoints() {
            foreach (Transform point in this.Node.nodeRenderer.GetPoints("_HIT_")) {
                yield return point;
            }
        }

        Transform INodeDestroyable.GetDefaultHitPoint() {
            // Enumerable.First throws InvalidOperationException when the renderer has no "_HIT_"
            // points.
            return ((INodeDestroyable) this).GetHitPoints().First();
        }

        ITaskINodeDestroyable INodeDestroyable.GetTaskDisintegrated() {
            // Returns null, so this node provides no disintegration task.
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

        /// <summary>
        /// Shares its name source with INodeDestroyable.GetName, so both interfaces report the same
        /// translated name.
        /// </summary>
        string INodePlayable.GetName() {
            return data.GetName();
        }

        protected override ITaskLoadData GetLoadTask() {
            return new TaskLoadDataNodeXenariteBoss(this);
        }

        /// <summary>
        /// Explicit accessors route subscriptions to the private delegate that Update invokes.
        /// </summary>
        event Action<float> IFmodAttachable.OnUpdate {
            add { OnUpdate += value; }
            remove { OnUpdate -= value; }
        }
        
        Vector3 IFmodAttachable.GetPosition() {
            return transform.position;
        }

    }
}
