using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// The player's techpriest on the battle map. It wears the customizable techpriest model built
    /// from its ark data, collects cognition points in its noosphere, is followed by servoskulls
    /// and, unless permadeath is on, is only knocked out when killed.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeTechpriest : NodeControllable<NodeTechpriestData, Techpriest, TechpriestDataBase, NodeTechpriest>,
        INodeDestroyable, INodeBuffable, INodeHacker, INodeServoskullFollowable {

        public CustomizationTechpriestModel model;

        /// <summary>
        /// Parent of the servoskulls following the techpriest; the techpriest itself when unset.
        /// </summary>
        [SerializeField] private Transform servoskullContainer;

        /// <summary>
        /// Places of the following servoskulls around the container, by follow index; indexes past
        /// the list start again from its first entry.
        /// </summary>
        [SerializeField] private List<Vector3> servoskullOffsets = new List<Vector3> {
            new Vector3(-0.6f, 2.2f, -0.4f),
            new Vector3(0.6f, 2.2f, -0.4f),
            new Vector3(0f, 2.6f, -0.7f)
        };

        /// <summary>
        /// Cognition points collected this turn.
        /// </summary>
        [ShowInInspector, ReadOnly] private int nbCollect;

        private void OnEnable() {
            // OnEnable can run before data is set up; refresh only once an entity exists.
            if (data != null && data.entity != null && model != null) {
                RefreshModel();
            }
        }

        /// <summary>
        /// Shows the current look and equipment on the model.
        /// </summary>
        public void RefreshModel() {
            if (model == null) {
                return;
            }
            model.Refresh(data.info, data.equipments.Gets(), data.skills.GetAllSkills());
            NodeRenderer3D nodeRenderer = GetComponent<NodeRenderer3D>();
            if (nodeRenderer != null) {
                nodeRenderer.RefreshData(true);
            }
        }

        public override void RefreshSearch() {
            base.RefreshSearch();
            Search.INodeBuffables.Add(this);
            Search.INodeDestroyables.Add(this);
        }

        protected override void Prepare() {
        }

        protected override void Initialize() {
            data.Initialize(this);
            ResetCollect();
        }

        /// <summary>
        /// Tactical points are allowed only when the ExtraMovement setting is not 0.
        /// </summary>
        protected override bool CanUseTacticalPoint() {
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

        public override string GetSfxSelection() {
            if (data.info != null && !string.IsNullOrEmpty(data.info.sfxSelection)) {
                return data.info.sfxSelection;
            }
            return base.GetSfxSelection();
        }

        #region INodeDestroyable Implementation
        EntityLife INodeDestroyable.GetLife() {
            return data.life;
        }

        int INodeDestroyable.GetRandomHpDamageWhenInit() {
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

        /// <summary>
        /// A killed techpriest is knocked out and can be brought back, unless the campaign plays
        /// with permadeath.
        /// </summary>
        bool INodeDestroyable.IsReviveable() {
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null) {
                return true;
            }
            return !SaveManager.Get().dataArk.Settings.Permadeath;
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

        /// <summary>
        /// Intentionally empty: death is handled by the kill action.
        /// </summary>
        void INodeDestroyable.Die() {
        }

        /// <summary>
        /// A knocked-out techpriest stays on the map to be revived.
        /// </summary>
        bool INodeDestroyable.CanDespawn() {
            return !((INodeDestroyable) this).IsReviveable();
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
            return null;
        }

        ActionINodeDestroyableKilled INodeDestroyable.GetActionKill() {
            return new ActionINodeDestroyableKilledDefault(this);
        }

        ActionINodeDestroyableDisintegrate INodeDestroyable.GetActionDisintegrate() {
            return new ActionINodeDestroyableDisintegrateDefault(this);
        }
        #endregion

        #region INodeBuffable Implementation
        BuffContainer INodeBuffable.GetBuffs() {
            return data.buffs;
        }
        #endregion

        #region INodeHacker Implementation
        /// <summary>
        /// The techpriest collects within its noosphere.
        /// </summary>
        public ITargetResearcher GetTargetResearcher() {
            return data.noosphereRadius;
        }

        public float GetRadiusMax() {
            return data.attributes.GetValue<AttributeNoosphereRadius>();
        }

        public INodeControllable GetINodeControllable() {
            return this;
        }

        public bool CanCollect() {
            return GetNbCollect() < GetMaxCollectPerTurn();
        }

        public void Collect(int nb) {
            if (nb <= 0) {
                return;
            }
            nbCollect += nb;
        }

        public int GetNbCollect() {
            return nbCollect;
        }

        public void ResetCollect() {
            nbCollect = 0;
        }

        /// <summary>
        /// The techpriest's cognition point collect attribute, rounded down.
        /// </summary>
        public int GetMaxCollectPerTurn() {
            return Mathf.FloorToInt(data.attributes.GetValue<AttributeCognitionPointCollect>());
        }
        #endregion

        #region INodeServoskullFollowable Implementation
        public Transform GetContainer() {
            return servoskullContainer != null ? servoskullContainer : transform;
        }

        public Vector3 GetOffset(int index) {
            if (servoskullOffsets == null || servoskullOffsets.Count == 0) {
                return Vector3.up * 2f;
            }
            int count = servoskullOffsets.Count;
            return servoskullOffsets[((index % count) + count) % count];
        }

        /// <summary>
        /// Following servoskulls face the techpriest's pivot whatever their index.
        /// </summary>
        public Transform GetLookAtTarget(int index) {
            return GetPivot();
        }
        #endregion
    }
}
