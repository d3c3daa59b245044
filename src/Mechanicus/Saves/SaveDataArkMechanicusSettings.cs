/*
 * Holds game settings as nullable serialized fields, each exposed through a property whose getter
 * stores a fixed default the first time it finds the field null. There are two groups of fields: a
 * start group of five values and a current group holding the full set of settings.
 * SetDefaultValues resets every field to its default, while DataLoaded fills only the fields still
 * null after loading, so values present in saved data survive. ToData copies the resolved values
 * into a Game.GameNewSaveState.Data record, which AchievementsDisabled then queries, and
 * GetExtraMovementCost turns the ExtraMovement setting into a cost per move.
 */
using UnityEngine;

namespace Mechanicus.Saves
{
    /// <summary>
    /// Overrides SetDefaultValues and DataLoaded from SaveData, and adds conversion and query
    /// helpers built on the properties.
    /// </summary>
    public class SaveDataArkMechanicusSettings : SaveData
    {
        #region Members
        /// <summary>
        /// The start fields mirror five of the current settings (difficulty, available weapon, aoe
        /// weapon, blackstone start, canticle) and share their defaults: NORMAL, 0, true, 300 and
        /// 3.
        /// </summary>
        [SerializeField]
        private Config.GameplayConfig.DIFFICULTY? startDifficulty;
        [SerializeField]
        private int? startAvailableWeapon;
        [SerializeField]
        private bool? startAoeWeapon;
        [SerializeField]
        private int? startBlackstoneStart;
        [SerializeField]
        private int? startCanticle;

        /// <summary>
        /// Every field is nullable so that null can mark a value not yet set; a property getter or
        /// DataLoaded replaces null with the default, so after either one runs the field holds a
        /// value.
        /// </summary>
        [SerializeField]
        private Config.GameplayConfig.DIFFICULTY? difficulty;
        [SerializeField]
        private bool? ironmanMod;
        [SerializeField]
        private bool? heretekDlc;
        [SerializeField]
        private bool? permadeath;
        [SerializeField]
        private bool? awakening;
        [SerializeField]
        private int? awakeningRoom;
        [SerializeField]
        private int? awakeningTurn;
        [SerializeField]
        private int? tpLife;
        [SerializeField]
        private int? extraNecron;
        [SerializeField]
        private int? necronLife;
        [SerializeField]
        private int? extraFight;
        [SerializeField]
        private int? extraMovement;
        [SerializeField]
        private int? discipline;
        [SerializeField]
        private bool? skillCooldown;
        [SerializeField]
        private bool? techWeaponOne;
        [SerializeField]
        private bool? enhancedExploration;
        [SerializeField]
        private bool? narrativeEvent;
        [SerializeField]
        private bool? glyphEvent;
        [SerializeField]
        private int? availableWeapon;
        [SerializeField]
        private bool? aoeWeapon;
        [SerializeField]
        private int? blackstoneStart;
        [SerializeField]
        private int? blackstoneModifier;
        [SerializeField]
        private int? canticle;
        #endregion

        #region Properties
        public Config.GameplayConfig.DIFFICULTY StartDifficulty
        {
            // The result of ?? is assigned back into the field before .Value is read, so the
            // default is stored on first read and the field is not null after the getter runs; for
            // example, a null startDifficulty reads as NORMAL and stays NORMAL afterwards.
            get { return (startDifficulty = startDifficulty ?? Config.GameplayConfig.DIFFICULTY.NORMAL).Value; }
            set { startDifficulty = value; }
        }
        public int StartAvailableWeapon
        {
            get { return (startAvailableWeapon = startAvailableWeapon ?? 0).Value; }
            set { startAvailableWeapon = value; }
        }
        public bool StartAoeWeapon
        {
            get { return (startAoeWeapon = startAoeWeapon ?? true).Value; }
            set { startAoeWeapon = value; }
        }
        public int StartBlackstoneStart
        {
            get { return (startBlackstoneStart = startBlackstoneStart ?? 300).Value; }
            set { startBlackstoneStart = value; }
        }
        public int StartCanticle
        {
            get { return (startCanticle = startCanticle ?? 3).Value; }
            set { startCanticle = value; }
        }

        public Config.GameplayConfig.DIFFICULTY Difficulty
        {
            get { return (difficulty = difficulty ?? Config.GameplayConfig.DIFFICULTY.NORMAL).Value; }
            set { difficulty = value; }
        }
        public bool IronmanMod
        {
            get { return (ironmanMod = ironmanMod ?? false).Value; }
            set { ironmanMod = value; }
        }
        public bool HeretekDlc
        {
            get { return (heretekDlc = heretekDlc ?? false).Value; }
            set { heretekDlc = value; }
        }
        public bool Permadeath
        {
            get { return (permadeath = permadeath ?? false).Value; }
            set { permadeath = value; }
        }
        public bool Awakening
        {
            // Among the current settings, Awakening, NarrativeEvent, GlyphEvent and AoeWeapon
            // default to true, and the other bool settings default to false.
            get { return (awakening = awakening ?? true).Value; }
            set { awakening = value; }
        }
        public int AwakeningRoom
        {
            get { return (awakeningRoom = awakeningRoom ?? 2).Value; }
            set { awakeningRoom = value; }
        }
        public int AwakeningTurn
        {
            get { return (awakeningTurn = awakeningTurn ?? 1).Value; }
            set { awakeningTurn = value; }
        }
        public int TpLife
        {
            get { return (tpLife = tpLife ?? 0).Value; }
            set { tpLife = value; }
        }
        public int ExtraNecron
        {
            get { return (extraNecron = extraNecron ?? 0).Value; }
            set { extraNecron = value; }
        }
        public int NecronLife
        {
            get { return (necronLife = necronLife ?? 0).Value; }
            set { necronLife = value; }
        }
        public int ExtraFight
        {
            get { return (extraFight = extraFight ?? 0).Value; }
            set { extraFight = value; }
        }
        public int ExtraMovement
        {
            // ExtraMovement defaults to 1, which GetExtraMovementCost returns as a flat cost of 1
            // for every extra move; the value -1 switches that method to a rising cost.
            get { return (extraMovement = extraMovement ?? 1).Value; }
            set { extraMovement = value; }
        }
        public int Discipline
        {
            get { return (discipline = discipline ?? 0).Value; }
            set { discipline = value; }
        }
        public bool SkillCooldown
        {
            get { return (skillCooldown = skillCooldown ?? false).Value; }
            set { skillCooldown = value; }
        }
        public bool TechWeaponOne
        {
            get { return (techWeaponOne = techWeaponOne ?? false).Value; }
            set { techWeaponOne = value; }
        }
        public bool EnhancedExploration
        {
            get { return (enhancedExploration = enhancedExploration ?? false).Value; }
            set { enhancedExploration = value; }
        }
        public bool NarrativeEvent
        {
            get { return (narrativeEvent = narrativeEvent ?? true).Value; }
            set { narrativeEvent = value; }
        }
        public bool GlyphEvent
        {
            get { return (glyphEvent = glyphEvent ?? true).Value; }
            set { glyphEvent = value; }
        }
        public int AvailableWeapon
        {
            get { return (availableWeapon = availableWeapon ?? 0).Value; }
            set { availableWeapon = value; }
        }
        public bool AoeWeapon
        {
            get { return (aoeWeapon = aoeWeapon ?? true).Value; }
            set { aoeWeapon = value; }
        }
        public int BlackstoneStart
        {
            get { return (blackstoneStart = blackstoneStart ?? 300).Value; }
            set { blackstoneStart = value; }
        }
        public int BlackstoneModifier
        {
            get { return (blackstoneModifier = blackstoneModifier ?? 0).Value; }
            set { blackstoneModifier = value; }
        }
        public int Canticle
        {
            get { return (canticle = canticle ?? 3).Value; }
            set { canticle = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Overwrites every field, including ones already set, with the same defaults used by the
        /// getters and DataLoaded; those three places must list matching values, or a reset and a
        /// fresh load would give different settings.
        /// </summary>
        public override void SetDefaultValues()
        {
            startDifficulty = Config.GameplayConfig.DIFFICULTY.NORMAL;
            startAvailableWeapon = 0;
            startAoeWeapon = true;
            startBlackstoneStart = 300;
            startCanticle = 3;

            difficulty = Config.GameplayConfig.DIFFICULTY.NORMAL;
            ironmanMod = false;
            heretekDlc = false;
            permadeath = false;
            awakening = true;
            awakeningRoom = 2;
            awakeningTurn = 1;
            tpLife = 0;
            extraNecron = 0;
            necronLife = 0;
            extraFight = 0;
            extraMovement = 1;
            discipline = 0;
            skillCooldown = false;
            techWeaponOne = false;
            enhancedExploration = false;
            narrativeEvent = true;
            glyphEvent = true;
            availableWeapon = 0;
            aoeWeapon = true;
            blackstoneStart = 300;
            blackstoneModifier = 0;
            canticle = 3;
        }
        /// <summary>
        /// Unlike SetDefaultValues, this keeps every non-null field as loaded and fills only the
        /// null ones, so a saved canticle of 5 stays 5 while a missing blackstoneModifier becomes
        /// 0.
        /// </summary>
        public override void DataLoaded()
        {
            startDifficulty = startDifficulty ?? Config.GameplayConfig.DIFFICULTY.NORMAL;
            startAvailableWeapon = startAvailableWeapon ?? 0;
            startAoeWeapon = startAoeWeapon ?? true;
            startBlackstoneStart = startBlackstoneStart ?? 300;
            startCanticle = startCanticle ?? 3;

            difficulty = difficulty ?? Config.GameplayConfig.DIFFICULTY.NORMAL;
            ironmanMod = ironmanMod ?? false;
            heretekDlc = heretekDlc ?? false;
            permadeath = permadeath ?? false;
            awakening = awakening ?? true;
            awakeningRoom = awakeningRoom ?? 2;
            awakeningTurn = awakeningTurn ?? 1;
            tpLife = tpLife ?? 0;
            extraNecron = extraNecron ?? 0;
            necronLife = necronLife ?? 0;
            extraFight = extraFight ?? 0;
            extraMovement = extraMovement ?? 1;
            discipline = discipline ?? 0;
            skillCooldown = skillCooldown ?? false;
            techWeaponOne = techWeaponOne ?? false;
            enhancedExploration = enhancedExploration ?? false;
            narrativeEvent = narrativeEvent ?? true;
            glyphEvent = glyphEvent ?? true;
            availableWeapon = availableWeapon ?? 0;
            aoeWeapon = aoeWeapon ?? true;
            blackstoneStart = blackstoneStart ?? 300;
            blackstoneModifier = blackstoneModifier ?? 0;
            canticle = canticle ?? 3;
        }
        /// <summary>
        /// Returns the cost of the next extra move, given how many extra moves have already been
        /// done; the result is never below 1.
        /// </summary>
        public int GetExtraMovementCost(int nbExtraMoveDone)
        {
            // -1 selects a rising cost of one more than the moves already done, so with 0 done the
            // cost is 1 and with 2 done it is 3.
            if (ExtraMovement == -1)
            {
                int cost = nbExtraMoveDone + 1;
                // With min 1 and max equal to cost, Unity's Mathf.Clamp raises any value below 1
                // to 1 and leaves other values unchanged, so it acts as a floor; a negative
                // nbExtraMoveDone such as -4 gives cost -3 and returns 1.
                return Mathf.Clamp(cost, 1, cost);
            }
            else
            {
                // Any other setting is a flat cost that ignores the moves done; 0, or a negative
                // value other than -1, yields 1 after the clamp, and 3 yields 3 for every move.
                int cost = ExtraMovement;
                return Mathf.Clamp(cost, 1, cost);
            }
        }
        /// <summary>
        /// Reads through the properties rather than the raw fields, so as a side effect any null
        /// field gets its default written back before being copied.
        /// </summary>
        public Game.GameNewSaveState.Data ToData()
        {
            // Starting from Data.Default leaves any member of the record not assigned below at
            // that default's value.
            Game.GameNewSaveState.Data result = Game.GameNewSaveState.Data.Default;
            // The result's start members are filled from the current settings (Difficulty,
            // AvailableWeapon, AoeWeapon, BlackstoneStart, Canticle), not from this object's Start
            // properties.
            result.startDifficulty = Difficulty;
            result.startAvailableWeapon = AvailableWeapon;
            result.startAoeWeapon = AoeWeapon;
            result.startBlackstoneStart = BlackstoneStart;
            result.startCanticle = Canticle;

            result.difficulty = Difficulty;
            result.ironmanMod = IronmanMod;
            result.heretekDlc = HeretekDlc;
            result.permadeath = Permadeath;
            result.awakening = Awakening;
            result.awakeningRoom = AwakeningRoom;
            result.awakeningTurn = AwakeningTurn;
            result.tpLife = TpLife;
            result.extraNecron = ExtraNecron;
            result.necronLife = NecronLife;
            result.extraFight = ExtraFight;
            result.extraMovement = ExtraMovement;
            result.discipline = Discipline;
            result.skillCooldown = SkillCooldown;
            result.techWeaponOne = TechWeaponOne;
            result.enhancedExploration = EnhancedExploration;
            result.narrativeEvent = NarrativeEvent;
            result.glyphEvent = GlyphEvent;
            result.availableWeapon = AvailableWeapon;
            result.aoeWeapon = AoeWeapon;
            result.blackstoneStart = BlackstoneStart;
            result.blackstoneModifier = BlackstoneModifier;
            result.canticle = Canticle;

            return result;
        }
        /// <summary>
        /// Builds a fresh Data record on each call and hands the decision to its
        /// AchievementsDisabled, so the answer reflects the settings at the moment of the call.
        /// </summary>
        public bool AchievementsDisabled()
        {
            return ToData().AchievementsDisabled();
        }
        #endregion
    }
}
