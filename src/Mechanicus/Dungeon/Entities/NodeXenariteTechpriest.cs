/*
 * A scene component for an enemy techpriest. It builds or refreshes its 3D customization model
 * from the data's info, equipment and skills, gives that model the enemy noosphere color, and
 * replaces the model's own sound triggering with NodeXenariteTechpriestSfx. A static counter gives
 * successive instances alternating indices of 0 and 1, which the sfx component uses to pick sound
 * variants. It also owns two looping mechalegs FMOD events and raises per-frame OnUpdate for them.
 * It joins the shared buffable and destroyable lists like the other enemy nodes, and it implements
 * INodeHacker with fixed values and a collect method that does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using static Mechanicus.Dungeon.Config.Search;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Utils;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;
using ZenveVik.Utils.Fmod;
using Mechanicus.Data.Entities;
using Sirenix.OdinInspector;

using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    [RequireComponent(typeof(Node))]
    public sealed class NodeXenariteTechpriest : NodeControllable<NodeXenariteTechpriestData, XenariteTechpriest,
        XenariteTechpriestDataBase, NodeXenariteTechpriest>, INodeHacker, INodeDestroyable, INodeBuffable, IFmodAttachable {
        
        /// <summary>
        /// Static, so it is shared by every instance. Prepare flips it between 0 and 1 each time an
        /// instance is prepared.
        /// </summary>
        static int currentXenariteIndex;

        [ShowInInspector] int xenariteIndex;
        public CustomizationTechpriestModel model;

        public FmodEventInstance sfxMechalegsMoveEvent1;
        public FmodEventInstance sfxMechalegsMoveEvent2;
        public bool isFirstSfxMechalegsMoveEvent;
        
        /// <summary>
        /// Private backing delegate for the explicit IFmodAttachable.OnUpdate event, invoked once
        /// per frame from Update.
        /// </summary>
        private Action<float> OnUpdate;

        private void Update() {
            OnUpdate?.Invoke(Time.deltaTime);
        }

        // Lifecycle
        private void OnEnable() {
            // Refreshes only once data and its entity exist, so an enable that happens before
            // loading does nothing.
            if (data != null && data.entity != null) {
                RefreshModel();
            }
        }

        /// <summary>
        /// Instantiates the model from info, equipment and skills, places it at the node's local
        /// origin with world identity rotation, and makes it the Node pivot. The renderer data is
        /// refreshed and the model is stored before the node renderer itself is refreshed.
        /// </summary>
        public CustomizationTechpriestModel SpawnModel() {
            CustomizationTechpriestModel instance = AssetLibrary.Get<MechanicusLibrary>().customizationTechpriest.InstanciateModel(
                data.info,
                data.equipments.Gets(), data.skills.GetAllSkills());
            instance.transform.SetParent(transform);
            instance.transform.localPosition = Vector3.zero;
            instance.transform.rotation = Quaternion.identity;
            this.GetComponent<Node>().pivot = instance.transform;
            this.GetComponent<NodeRenderer3D>().RefreshData(true);
            // Stores the instance in the model field that RefreshModel later updates.
            this.GetComponent<NodeXenariteTechpriest>().model = instance;
            this.GetComponent<Node>().RefreshNodeRenderer();
            return instance;
        }

        /// <summary>
        /// Reapplies info, equipment and skills to the existing model instead of building a new
        /// one.
        /// </summary>
        public void RefreshModel() {
            model.Refresh(data.info,
                data.equipments.Gets(), data.skills.GetAllSkills());
            this.GetComponent<NodeRenderer3D>().RefreshData(true);
            NodeRendererMaterialMechanicus materialReferences =
                Node.nodeRenderer.GetComponentInChildren<NodeRendererMaterialMechanicus>();
            // The material component is looked up under the node renderer, and the color is
            // skipped when none is found.
            if (materialReferences != null) {
                materialReferences.SetNoosphereColor(Mechanicus.Data.Constants.ColorConstant
                    .materialNoosphereColorEnemy);
            }

            NodeRenderer3DModel
                modelRenderer3D = this.GetComponentInChildren<NodeRenderer3DModel>();

            // Turns off the model renderer's own sound triggering and adds the sfx component,
            // which plays the sounds with this node's xenarite index.
            if (modelRenderer3D != null) {
                modelRenderer3D.disableTriggerSoundEvent = true;
                modelRenderer3D.gameObject.AddComponent<NodeXenariteTechpriestSfx>();
            }
        }

        public int GetXenariteIndex()
        {
            return xenariteIndex;
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            if (sfxMechalegsMoveEvent1 != null) {
                sfxMechalegsMoveEvent1.Stop(0.2f);
            }

            if (sfxMechalegsMoveEvent2 != null) {
                sfxMechalegsMoveEvent2.Stop(0.2f);
            }
        }

        public override void RefreshSearch() {
            base.RefreshSearch();
            INodeBuffables.Add(this);
            INodeDestroyables.Add(this);
        }

        protected override void Prepare() {
            // Alternates through the static counter: the first prepared instance gets 1, the
            // second gets 0, and the third gets 1 again.
            if (currentXenariteIndex == 0) {
                currentXenariteIndex = 1;
                xenariteIndex = 1;
            }
            else {
                currentXenariteIndex = 0;
                xenariteIndex = 0;
            }

            // The two footstep loops are created with this node as their attachable, so they are
            // tied to its OnUpdate and position.
            sfxMechalegsMoveEvent1 = new FmodEventInstance($"event:/ANIMATIONS_PERSONNAGES/XenariteTechpriest_1_a_6/M_Anim_XenariteTechpriest_MECHALEGS_Pas_Loop_1", this);
            sfxMechalegsMoveEvent2 = new FmodEventInstance($"event:/ANIMATIONS_PERSONNAGES/XenariteTechpriest_1_a_6/M_Anim_XenariteTechpriest_MECHALEGS_Pas_Loop_2", this);


        }
        
        protected override void Initialize() {
            data.Initialize(this);
        }

        protected override bool CanUseTacticalPoint() {
            // Tactical points are allowed only when the saved ExtraMovement setting is nonzero.
            if (SaveManager.Get().dataArk.Settings.ExtraMovement == 0) {
                return false;
            }

            return true;
        }

        protected override void Despawn() {
            INodeBuffables.Remove(this);
            INodeDestroyables.Remove(this);
        }

        protected override ITaskLoadData GetLoadTask() {
            return new TaskLoadDataNodeXenariteTechpriest(this);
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

        bool INodeDestroyable.IsReviveable() {
            // Revival needs BuffReanimationProtocolBeginTurn and no earlier revival. Revive
            // increments revivedTimes, so a second revival is refused.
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

        void INodeDestroyable.Die() {
        }

        bool INodeDestroyable.CanDespawn() {
            return true;
        }

        int INodeDestroyable.GetRevivedTimes() {
            return data.revivedTimes;
        }

        int INodeDestroyable.ReviveCountdown {
            // The getter always returns 1 whatever was stored, while the setter still writes
            // data.reviveCountdown.
            get { return 1; }
            set { data.reviveCountdown = value; }
        }

        IEnumerable<Transform> INodeDestroyable.GetHitPoints() {
            foreach (Transform point in this.Node.nodeRenderer.GetPoints("_HIT_")) {
                yield return point;
            }
        }

        Transform INodeDestroyable.GetDefaultHitPoint() {
            // Throws InvalidOperationException when no "_HIT_" points exist.
            return ((INodeDestroyable) this).GetHitPoints().First();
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

        BuffContainer INodeBuffable.GetBuffs() {
            return data.buffs;
        }

        // INodeHacker implementation

        public ITargetResearcher GetTargetResearcher() {
            // Each call returns a new circle researcher constructed with true.
            return new TargetResearcherCircle(true);
        }

        public float GetRadiusMax() {
            return 1.0f;
        }
        
        public INodeControllable GetINodeControllable() {
            return this;
        }

        public bool CanCollect() {
            return true;
        }

        /// <summary>
        /// Collect does nothing, so GetNbCollect stays fixed at 1000 and ResetCollect has nothing
        /// to reset.
        /// </summary>
        public void Collect(int nb) {
            // cannot collect
        }

        public int GetNbCollect() {
            return 1000;
        }

        public void ResetCollect() {
        }

        /// <summary>
        /// Returns a fixed 10000, while CanCollect always reports true.
        /// </summary>
        public int GetMaxCollectPerTurn() {
            return 10000;
        }
        
        /// <summary>
        /// Explicit accessors route FMOD subscriptions to the private delegate that Update invokes.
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
