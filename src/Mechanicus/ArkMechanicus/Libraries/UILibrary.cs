/*
 * Holds inspector-assigned UI assets: button configs for active and passive skills, a color pair
 * for each skill family, prefabs and blueprint sprites. Other code reads the public fields
 * directly. The two GetColorPair overloads map either a skill or a skill-tree type to one of the
 * color pairs. Initialize is overridden with an empty body, so the library does no setup of its
 * own.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.HUD;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.Libraries
{
    /// <summary>
    /// Asset library containing UI resources.
    /// </summary>
    [ScriptExecution(-9999)]
    // -------------------------------------------------------------------------
    public class UILibrary : AssetLibrary
    {
        // -------------------------------------------------------------------------
        public UIFullButtonConfig skillActive;
        public UIFullButtonConfig skillPassive;

        // -------------------------------------------------------------------------
        public ColorPair Attack;
        /// <summary>
        /// Support is also the fallback that GetColorPair(Skill) returns when none of the listed
        /// behaviour types matches.
        /// </summary>
        public ColorPair Support;
        public ColorPair Troop;

        /// <summary>
        /// Explorator through Xenarite are returned by both GetColorPair overloads for the matching
        /// type.
        /// </summary>
        public ColorPair Explorator;
        public ColorPair Secutor;
        public ColorPair RunePriest;
        public ColorPair LexMechanic;
        public ColorPair Enginseer;

        public ColorPair Dominus;
        public ColorPair Xenarite;

        // -------------------------------------------------------------------------
        public HUDEntityLife prefabHudEntityLife;
        public UIEquipment prEquipment;
        public UIEquipmentInfos prEquipmentInfos;
        public UIBlueprint prBlueprint;

        public GameObject prBtnSkill;
        public GameObject prBtnSkillLog;

        public UIArkMechCostHandler prCostHandler;

        // -------------------------------------------------------------------------
        public Sprite sprBlueprintNormal;
        /// <summary>
        /// Blueprint button sprites come in normal, highlight and pressed states, each with a CP
        /// variant.
        /// </summary>
        public Sprite sprBlueprintNormalCP;
        public Sprite sprBlueprintHighlight;
        public Sprite sprBlueprintHighlightCP;
        public Sprite sprBlueprintPressed;
        public Sprite sprBlueprintPressedCP;

        public Sprite sprCanticleUnknow;
        public Sprite sprXenariteRewardIcon;
        public Sprite sprXenariteServitorRewardIcon;

        protected override void Initialize()
        {
        }

        /// <summary>
        /// Tests the skill's SkillBehaviourType in a fixed order and returns the first match, so if
        /// Is holds for several types the earlier one wins. For example, a type matching both
        /// SECUTOR and TROOP gets Secutor. Melee and ranged attacks share Attack.
        /// </summary>
        public ColorPair GetColorPair(Skill skill)
        {
            SkillBehaviourType skillType = skill.Get<SkillBehaviourType>();

            if (skillType.Is(SkillBehaviourType.TYPE.EXPLORATOR))
            {
                return Explorator;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.SECUTOR))
            {
                return Secutor;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.RUNEPRIEST))
            {
                return RunePriest;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.LEXMECHANIC))
            {
                return LexMechanic;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.ENGINSEER))
            {
                return Enginseer;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.DOMINUS))
            {
                return Dominus;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.XENARITE))
            {
                return Xenarite;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.TROOP))
            {
                return Troop;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.ATTACK_MELEE) || skillType.Is(SkillBehaviourType.TYPE.ATTACK_RANGE))
            {
                return Attack;
            }
            else if (skillType.Is(SkillBehaviourType.TYPE.SUPPORT))
            {
                return Support;
            }

            // Reached when no listed type matches, so this overload returns Support rather than
            // nothing.
            return Support;
        }

        /// <summary>
        /// Maps only the seven listed tree types. Any other SkillTree type gets null, so callers
        /// must check the result.
        /// </summary>
        public ColorPair GetColorPair(SkillTree.TYPE type)
        {
            if (type == SkillTree.TYPE.EXPLORATOR)
                return Explorator;
            else if (type == SkillTree.TYPE.SECUTOR)
                return Secutor;
            else if (type == SkillTree.TYPE.RUNEPRIEST)
                return RunePriest;
            else if (type == SkillTree.TYPE.LEXMECHANIC)
                return LexMechanic;
            else if (type == SkillTree.TYPE.ENGINSEER)
                return Enginseer;
            else if (type == SkillTree.TYPE.DOMINUS)
                return Dominus;
            else if (type == SkillTree.TYPE.XENARITE)
                return Xenarite;
            return null;
        }
    }
}
