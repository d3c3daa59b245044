/*
 * Holds the per-node state of a techpriest: name, level and XP copied from the entity's base data,
 * avatar sprites and material taken from its info, a stats container attached to the node, and a
 * buff container. Setup fills these fields from the entity, and Initialize then attaches
 * statistics to the node. When the data object is replaced, Inject copies info and avatars to the
 * new object and moves statistics listening from the old object to the new node. The noosphere
 * range is computed when asked for, from the current AttributeNoosphereRadius value.
 */
using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Helpers;
using ZenveVik.Utils;
using UnityEngine;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Entities {
    public class NodeTechpriestData : NodeControllableData<TechpriestDataBase, NodeTechpriest, Techpriest, NodeTechpriestData> {
        [SerializeField] private string firstname;
        [SerializeField] private string lastname;

        [HideInInspector, SerializeField] private int level;

        [HideInInspector, SerializeField] private int xp;

        /// <summary>
        /// Marked NonSerialized, so it is not carried over with the serialized fields and is
        /// rebuilt in both Setup and Inject.
        /// </summary>
        [NonSerialized] public TargetResearcherNoosphere noosphereRadius;

        public TechpriestStatsContainer statistics;

        public Mechanicus.ArkMechanicus.Entities.TechpriestInfo info;

        public BuffContainer buffs = new BuffContainer();

        /// <summary>
        /// The guard checks info, entity and entity.data on this instance, but the writes go to
        /// newData. The old statistics container is detached before the new one is attached to
        /// newData's node.
        /// </summary>
        protected override void Inject(NodeTechpriestData oldData, NodeTechpriestData newData) {
            if (info != null) {
                if (entity != null) {
                    if (entity.data != null) {
                        newData.entity.data.info = newData.info;
                        newData.sprAvatar = newData.info.avatarEnabled;
                        newData.sprAvatarDisabled = newData.info.avatarDisabled;
                        newData.matAvatar = newData.info.matAvatar;
                    }
                }
            }

            // Builds the noosphere target researcher again, because the NonSerialized field does
            // not survive on the new data object.
            newData.noosphereRadius = new TargetResearcherNoosphere(GetNoosphereRange);

            if (oldData.statistics != null)
                oldData.statistics.Unlisten();
            newData.statistics.Listen(newData.entity.Node);
        }

        public override void Setup(Techpriest entity) {
            base.Setup(entity);
            // Avatar sprites and material all come from the same info object, so the info must be
            // read before the three assignments that follow.
            info = entity.data.GetInfo();
            sprAvatar = info.avatarEnabled;
            sprAvatarDisabled = info.avatarDisabled;
            matAvatar = info.matAvatar;
            firstname = entity.baseData.firstname;
            lastname = entity.baseData.lastname;
            level = entity.baseData.level;
            xp = entity.baseData.xp;
            statistics = entity.data.statistics;
            noosphereRadius = new TargetResearcherNoosphere(GetNoosphereRange);
        }

        public override void Initialize(NodeTechpriest node) {
            base.Initialize(node);
            // Replaces any earlier buffs with an empty container, so buffs start fresh each time
            // the node is initialized.
            buffs = new BuffContainer();
            // Creates an empty stats container when none was assigned, for example when Setup has
            // not run, so Listen always has a target.
            if (statistics == null) {
                statistics = new TechpriestStatsContainer();
            }
            statistics.Listen(node);
        }
        
        public int GetLevel() {
            return level;
        }

        public string GetName() {
            // C# string concatenation treats null as empty, so a firstname "A" with a null
            // lastname gives "A " with a trailing space.
            return firstname + " " + lastname;
        }
        
        
        /// <summary>
        /// The incoming range is ignored. Min is always 0 and Max is the current attribute value,
        /// so an attribute value of 3.5 gives the range 0 to 3.5.
        /// </summary>
        private ValueRangeFloat GetNoosphereRange(ValueRangeFloat range) {
            return new ValueRangeFloat() {
                Min = 0,
                Max = this.attributes.GetValue<AttributeNoosphereRadius>()
            };
        }

        /// <summary>
        /// Adds the value with no cap and no level-up check, and a negative value lowers XP.
        /// </summary>
        public void AddXP(int value) {
            xp += value;
        }
    }
}
