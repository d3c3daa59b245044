/*
 * Lets the player adjust the optional rules of a new game stored in a GameNewSaveState.Data.
 * SetData keeps the data, copies its booleans into toggles and its integers into option steppers,
 * and wires handlers. From then on every user change is written into that data and followed by
 * Refresh, so the window never holds separate state to apply later. Refresh asks the data which
 * achievements are disabled or still unlockable, shows the matching markers, and rewrites the
 * difficulty modifier labels for the data's difficulty. Setup hides everything once, Show opens
 * the window with an input context layer and focus, and BtnValidate closes it and removes that
 * layer; SetData must run before Show because Refresh reads the data.
 */
using System;
using ZenveVik.GameSystems.Contexts;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Config;
using Mechanicus.Data.Constants;
using Mechanicus.Game;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Contexts;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
    public class UIWindowNewGameExtraSettings : MonoBehaviour
    {	
		/// <summary>
		/// Assigned only by SetData and written by every change handler; Refresh reads it, so
		/// nothing that calls Refresh may run before SetData.
		/// </summary>
		private GameNewSaveState.Data data;

        /// <summary>
        /// Receives controller focus each time Show opens the window.
        /// </summary>
        [SerializeField]
        private Selectable firstSelectable;

		// 1 : toggle Awakening
		[SerializeField]	
		private Toggle toggleAwakening;

		/// <summary>
		/// Stepper whose selected Choice.data is written to data.awakeningRoom by
		/// AwakeningRoomChange.
		/// </summary>
		[SerializeField]	
		private UIWindowNewGameExtraSettingsOption optAwakeningRoom;

		/// <summary>
		/// Stepper whose selected Choice.data is written to data.awakeningTurn by
		/// AwakeningTurnChange.
		/// </summary>
		[SerializeField]	
		private UIWindowNewGameExtraSettingsOption optAwakeningTurn;

		// 2 : option tp life
		[SerializeField]	
		private UIWindowNewGameExtraSettingsOption optTpLife;

		// 3 : option extra necron
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optExtraNecron;

		// 4 : option necron life
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optNecronLife;

		// 5 : option extra fight
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optExtraFight;

		// 6 : option extra movement
		[SerializeField]	
		private UIWindowNewGameExtraSettingsOption optExtraMovement;

		// 7 : option discipline
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optDiscipline;

		// 8 : toggle skill cool down
		[SerializeField]	
		private Toggle toggleSkillCooldown;

		// 9 : toggle tech weapon one
		[SerializeField]	
		private Toggle toggleTechWeaponOne;

		// 10 : toggle enhanced exploration
		[SerializeField]	
		private Toggle toggleEnhancedExploration;

		// 11 : toggle narrative event
		[SerializeField]	
		private Toggle toggleNarrativeEvent;

		// 12 : toggle glyph event
		[SerializeField]	
		private Toggle toggleGlyphEvent;

		// 13 : option available weapon
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optAvailableWeapon;

		// 14 : toggle AOE weapon
		[SerializeField]	
		private Toggle toggleAoeWeapon;

		// 15 : option blackstone start
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optBlackstoneStart;

		// 16 : option blackstone modifier
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optBlackstoneModifier;

		// 17 : option canticle
		[SerializeField]
		private UIWindowNewGameExtraSettingsOption optCanticle;

		/// <summary>
		/// Shown or hidden by Refresh from data.AchievementsDisabled(); Setup leaves it untouched,
		/// so its state before the first Refresh is whatever the scene has.
		/// </summary>
		[SerializeField]
		private GameObject achievementWarningContainer;

        /// <summary>
        /// Per-setting "achievements disabled" markers: Setup hides all of them, and Refresh shows
        /// each one only while the matching query on data returns true.
        /// </summary>
        [SerializeField] 
		private GameObject awakeningAchievementsDisabled;

        [SerializeField] 
		private GameObject awakeningRoomAchievementsDisabled;

        [SerializeField] 
		private GameObject awakeningTurnAchievementsDisabled;

        [SerializeField] 
		private GameObject tpLifeAchievementsDisabled;

        [SerializeField] 
		private GameObject extraNecronAchievementsDisabled;

        [SerializeField] 
		private GameObject necronLifeAchievementsDisabled;

        [SerializeField] 
		private GameObject extraFightAchievementsDisabled;

        [SerializeField] 
		private GameObject narrativeEventAchievementsDisabled;
		
        [SerializeField] 
		private GameObject glyphEventAchievementsDisabled;

        [SerializeField] 
		private GameObject blackstoneStartAchievementsDisabled;

        [SerializeField] 
		private GameObject blackstoneModifierAchievementsDisabled;

        [SerializeField] 
		private GameObject canticleAchievementsDisabled;

		/// <summary>
		/// Markers for achievements that stay reachable with the current settings, driven by the
		/// data's Unlockable queries in Refresh.
		/// </summary>
		[SerializeField] 
		private GameObject onlyMeleeWeaponAchievementAvailable;

		[SerializeField] 
		private GameObject aoeWeaponAchievementAvailable;

		[SerializeField] 
		private GameObject blackstoneStartAchievementAvailable;

		[SerializeField] 
		private GameObject canticleAchievementAvailable;

		/// <summary>
		/// Difficulty modifier labels, rewritten by Refresh from the switch on data.difficulty.
		/// </summary>
		[SerializeField]
		private TextMeshProUGUI txtDifficultyModifierExtraNecron;		

		[SerializeField]
		private TextMeshProUGUI txtDifficultyModifierNecronLife;
		
		[SerializeField]
		private TextMeshProUGUI txtDifficultyModifierExtraFight;		

		[SerializeField]
		private TextMeshProUGUI txtDifficultyModifierBlackstoneStart;				
		
		/// <summary>
		/// Hides the window and all per-setting markers, so nothing shows before SetData and Show
		/// fill them from real data.
		/// </summary>
		public void Setup()
		{
			gameObject.SetActive(false);

			awakeningAchievementsDisabled.SetActive(false);
			awakeningRoomAchievementsDisabled.SetActive(false);
			awakeningTurnAchievementsDisabled.SetActive(false);
			tpLifeAchievementsDisabled.SetActive(false);
			extraNecronAchievementsDisabled.SetActive(false);
			necronLifeAchievementsDisabled.SetActive(false);
			extraFightAchievementsDisabled.SetActive(false);
			narrativeEventAchievementsDisabled.SetActive(false);
			glyphEventAchievementsDisabled.SetActive(false);
			blackstoneStartAchievementsDisabled.SetActive(false);
			blackstoneModifierAchievementsDisabled.SetActive(false);
			canticleAchievementsDisabled.SetActive(false);
			onlyMeleeWeaponAchievementAvailable.SetActive(false);
			aoeWeaponAchievementAvailable.SetActive(false);
			blackstoneStartAchievementAvailable.SetActive(false);
			canticleAchievementAvailable.SetActive(false);
		}

        /// <summary>
        /// Loads a settings object into the controls and makes them edit it from now on; it can be
        /// called again with new data.
        /// </summary>
        public void SetData(GameNewSaveState.Data data)
		{
			// Stored first, so a listener left over from an earlier call that fires during the
			// isOn assignments below writes into the new data rather than the old one.
			this.data = data;

			// Setting isOn fires onValueChanged in Unity only when the value changes, and at that
			// point the listeners from any previous SetData are still attached.
			toggleAwakening.isOn = data.awakening;

			toggleSkillCooldown.isOn = data.skillCooldown;
			toggleTechWeaponOne.isOn = data.techWeaponOne;
			toggleEnhancedExploration.isOn = data.enhancedExploration;
			toggleNarrativeEvent.isOn = data.narrativeEvent;
			toggleGlyphEvent.isOn = data.glyphEvent;
			toggleAoeWeapon.isOn = data.aoeWeapon;

			// Each stepper selects the first choice whose data equals the stored value; if none
			// matches it shows the first choice, but the data field keeps its value because Setup
			// does not call the handler.
			optAwakeningRoom.Setup(AwakeningRoomChange, data.awakeningRoom);
            optAwakeningTurn.Setup(AwakeningTurnChange, data.awakeningTurn);
            optTpLife.Setup(TpLifeChange, data.tpLife);
            optExtraNecron.Setup(ExtraNecronChange, data.extraNecron);
            optNecronLife.Setup(NecronLifeChange, data.necronLife);
			optExtraFight.Setup(ExtraFightChange, data.extraFight);
            optExtraMovement.Setup(ExtraMovementChange, data.extraMovement);
            optDiscipline.Setup(DisciplineChange, data.discipline);

            optAvailableWeapon.Setup(AvailableWeaponChange, data.availableWeapon);			
			optBlackstoneStart.Setup(BlackstoneStartChange, data.blackstoneStart);			
			optBlackstoneModifier.Setup(BlackstoneModifierChange, data.blackstoneModifier);			
			optCanticle.Setup(CanticleChange, data.canticle);			

			// Removing before adding keeps repeated SetData calls from stacking handlers;
			// RemoveAllListeners clears only listeners added in code, not ones set in the
			// inspector.
			toggleAwakening.onValueChanged.RemoveAllListeners();
			toggleAwakening.onValueChanged.AddListener(AwakeningChange);

			toggleSkillCooldown.onValueChanged.RemoveAllListeners();
			toggleSkillCooldown.onValueChanged.AddListener(SkillCooldownChange);
			toggleTechWeaponOne.onValueChanged.RemoveAllListeners();
			toggleTechWeaponOne.onValueChanged.AddListener(TechWeaponOneChange);
			toggleEnhancedExploration.onValueChanged.RemoveAllListeners();
			toggleEnhancedExploration.onValueChanged.AddListener(EnhancedExplorationChange);
			toggleNarrativeEvent.onValueChanged.RemoveAllListeners();
			toggleNarrativeEvent.onValueChanged.AddListener(NarrativeEventChange);
			toggleGlyphEvent.onValueChanged.RemoveAllListeners();
			toggleGlyphEvent.onValueChanged.AddListener(GlyphEventChange);
			toggleAoeWeapon.onValueChanged.RemoveAllListeners();
			toggleAoeWeapon.onValueChanged.AddListener(AoeWeaponChange);

			// Brings the markers and modifier labels in line with the newly loaded values.
			Refresh();
		}

		/// <summary>
		/// Option handlers, called only from the stepper's Prev and Next: each copies the chosen
		/// Choice.data into its field and refreshes so warnings follow the change at once.
		/// </summary>
		private void AwakeningRoomChange(UIWindowNewGameExtraSettingsOption.Choice choice)
		{
			data.awakeningRoom = choice.data;
			Refresh();
		}

        private void AwakeningTurnChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
            data.awakeningTurn = choice.data;
			Refresh();
        }

        private void TpLifeChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.tpLife = choice.data;
			Refresh();
        }

        private void ExtraNecronChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.extraNecron = choice.data;
			Refresh();
        }

        private void NecronLifeChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
            data.necronLife = choice.data;
			Refresh();
        }

        private void ExtraFightChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.extraFight = choice.data;
			Refresh();
        }

        private void ExtraMovementChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.extraMovement = choice.data;
			Refresh();
        }

        private void DisciplineChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.discipline = choice.data;
			Refresh();
        }

        private void AvailableWeaponChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.availableWeapon = choice.data;
			Refresh();
        }

        private void BlackstoneStartChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.blackstoneStart = choice.data;
			Refresh();
        }

        private void BlackstoneModifierChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.blackstoneModifier = choice.data;
			Refresh();
        }

        private void CanticleChange(UIWindowNewGameExtraSettingsOption.Choice choice)
        {
			data.canticle = choice.data;
			Refresh();
        }

        /// <summary>
        /// Toggle handlers follow the same pattern with the toggle's new boolean.
        /// </summary>
        private void AwakeningChange(bool value)
        {
			data.awakening = value;
			Refresh();
        }

        private void SkillCooldownChange(bool value)
        {
			data.skillCooldown = value;
			Refresh();
        }
        private void TechWeaponOneChange(bool value)
        {
			data.techWeaponOne = value;
			Refresh();
        }

        private void EnhancedExplorationChange(bool value)
        {
			data.enhancedExploration = value;
			Refresh();
        }

        private void NarrativeEventChange(bool value)
        {
			data.narrativeEvent = value;
			Refresh();
        }

        private void GlyphEventChange(bool value)
        {
			data.glyphEvent = value;
			Refresh();
        }

        private void AoeWeaponChange(bool value)
        {
			data.aoeWeapon = value;
			Refresh();
        }

		/// <summary>
		/// Recomputes every indicator from the current data; it is cheap to repeat and runs after
		/// each change, on SetData and on Show.
		/// </summary>
		private void Refresh()
		{
			// The overall warning and each per-setting marker are queried separately, so the
			// container can be shown for reasons that have no marker of their own.
			achievementWarningContainer.SetActive(data.AchievementsDisabled());
            awakeningAchievementsDisabled.SetActive(data.AwakeningAchievementDisabled());

            awakeningRoomAchievementsDisabled.SetActive(data.AwakeningRoomAchievementDisabled());
            awakeningTurnAchievementsDisabled.SetActive(data.AwakeningTurnAchievementDisabled());
            tpLifeAchievementsDisabled.SetActive(data.TpLifeAchievementDisabled());
            extraNecronAchievementsDisabled.SetActive(data.ExtraNecronAchievementDisabled());
            necronLifeAchievementsDisabled.SetActive(data.NecronLifeAchievementDisabled());
            extraFightAchievementsDisabled.SetActive(data.ExtraFightAchievementDisabled());
            narrativeEventAchievementsDisabled.SetActive(data.NarrativeEventAchievementDisabled());
            glyphEventAchievementsDisabled.SetActive(data.GlyphEventAchievementDisabled());
            blackstoneStartAchievementsDisabled.SetActive(data.BlackstoneStartAchievementDisabled());
            blackstoneModifierAchievementsDisabled.SetActive(data.BlackstoneModifierAchievementDisabled());
            canticleAchievementsDisabled.SetActive(data.CanticleAchievementDisabled());

			// Unlike the markers above, these show when a setting keeps an achievement reachable.
			onlyMeleeWeaponAchievementAvailable.SetActive(data.MeleeWeaponOnlyAchievementUnlockable());
			aoeWeaponAchievementAvailable.SetActive(data.AoeWeaponDisabledAchievementUnlockable());
			blackstoneStartAchievementAvailable.SetActive(data.BlackstoneStartAchievementUnlockable());
			canticleAchievementAvailable.SetActive(data.CanticleAchievementUnlockable());

			// Modifier labels depend only on difficulty, not on the options edited here; a
			// difficulty value without a case leaves the labels as they were.
			switch (data.difficulty)
			{
				case GameplayConfig.DIFFICULTY.CASUAL:
					// CASUAL example: the blackstone start label reads "+200" in the up colour,
					// and necron life is -25 with inverted colours, so it uses the Down term with
					// 25 and, after the swap, also the up colour.
					RefreshDifficultyModifierFlat(txtDifficultyModifierBlackstoneStart, 200, false);
					RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, -25, true);
					RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, -25, true);					
					RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 0, true);					

					break;
				case GameplayConfig.DIFFICULTY.NORMAL:
					RefreshDifficultyModifierFlat(txtDifficultyModifierBlackstoneStart, 0, false);
					RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, 0, true);
					RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, 0, true);					
					RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 0, true);					
					break;
				case GameplayConfig.DIFFICULTY.HARD:
					RefreshDifficultyModifierFlat(txtDifficultyModifierBlackstoneStart, 0, false);
					RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, 25, true);
					RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, 25, true);					
					// HARD and IMPOSSIBLE add one to extra fight; with invertColor the positive
					// value is drawn in the down colour.
					RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 1, true);					
					break;
				case GameplayConfig.DIFFICULTY.IMPOSSIBLE:
					RefreshDifficultyModifierFlat(txtDifficultyModifierBlackstoneStart, 0, false);
					RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, 50, true);
					RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, 50, true);					
					RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 1, true);					
					break;
			}
		}		

		/// <summary>
		/// Writes a percentage modifier through the localized Up or Down term. invertColor swaps
		/// the two colours for values where a higher number is worse for the player.
		/// </summary>
		private static void RefreshDifficultyModifierPercent(TextMeshProUGUI txt, int data, bool invertColor)
		{
			Color colorUp = ColorConstant.upData;
			Color colorDown = ColorConstant.downData;

			if (invertColor)
			{
				colorUp = ColorConstant.downData;
				colorDown = ColorConstant.upData;
			}

			// Zero uses the Up term with 0 and neutral white, so only nonzero modifiers are
			// coloured.
			if (data > 0)
			{
				txt.text = I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_NewGame_Up_Modifier, data);
				txt.color = colorUp;
			}
			else if (data == 0)
			{
				txt.text = I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_NewGame_Up_Modifier, data);
				txt.color = Color.white;
			}
			else
			{
				// Negative values use the Down term with the magnitude, e.g. -25 is formatted as
				// 25, and get colorDown, which is upData when inverted.
				txt.text = I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_NewGame_Down_Modifier, Math.Abs(data));
				txt.color = colorDown;
			}			
		}		

		/// <summary>
		/// Same colour rules as the percent version, but the text is the bare number: 200 gives
		/// "+200", 0 gives "+0", and -3 gives "-3" because ToString keeps the minus sign.
		/// </summary>
		private static void RefreshDifficultyModifierFlat(TextMeshProUGUI txt, int data, bool invertColor)
		{
			Color colorUp = ColorConstant.upData;
			Color colorDown = ColorConstant.downData;

			if (invertColor)
			{
				colorUp = ColorConstant.downData;
				colorDown = ColorConstant.upData;
			}

			if (data > 0)
			{
				txt.text = "+" + data;
				txt.color = colorUp;
			}
			else if (data == 0)
			{
				txt.text = "+" + data;
				txt.color = Color.white;
			}
			else
			{
				txt.text = data.ToString();
				txt.color = colorDown;
			}			
		}		

        /// <summary>
        /// Opens the window. SetData must already have run, because the Refresh at the end reads
        /// data.
        /// </summary>
        public void Show()
        {
			gameObject.SetActive(true);
            // Pushes this window's input context on the MAIN index; BtnValidate removes the same
            // layer.
            GameContextSystem.AddLayer(GameContext<GameContextMainMenuNewGameExtraSettings>.Instance, GameContextSystem.INDEX.MAIN);
            ControllerManager.SetSelectedObject(firstSelectable.gameObject, 0);

			// Refreshes again so the labels match the data's difficulty at the moment the window
			// opens.
			Refresh();
        }

        /// <summary>
        /// Changes are already in data as they happen, so validating only plays the confirm sound,
        /// hides the window and pops its context layer; nothing here undoes edits.
        /// </summary>
        public void BtnValidate()
		{
            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/M_UI_Bouton_SkillTree_Validation_NouvelEmplacement");		
			gameObject.SetActive(false);
            GameContextSystem.RemoveLayer(GameContext<GameContextMainMenuNewGameExtraSettings>.Instance, true);
        }
	}
}
