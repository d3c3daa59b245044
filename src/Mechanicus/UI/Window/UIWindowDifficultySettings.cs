/*
 * Lets the player edit run difficulty options on a working snapshot and copy them into the save's
 * settings only on confirmation. BeforeOpen pushes an input context layer, takes the snapshot from
 * the saved settings via ToData, seeds every selector and toggle from it and binds change
 * handlers. Each handler writes one field of the snapshot and calls Refresh, which redraws the
 * achievement warnings and the difficulty modifier labels. BtnValidate copies every field back and
 * then calls onValidate, while BtnClose only calls onClose, so unconfirmed edits never reach the
 * settings. BeforeClose clears the controller helper and pops the context layer.
 */
using System;
using System.Collections;
using ZenveVik.GameSystems.Contexts;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Game;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.UI;
using static Mechanicus.UI.Window.UIWindowNewGameExtraSettingsOption;
using Button = UnityEngine.UI.Button;
using Selectable = UnityEngine.UI.Selectable;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
    public class UIWindowDifficultySettings : UIWindow
    {
        private UIWindowManager windowManager;
        [SerializeField] private Selectable firstSelectable;
        /// <summary>
        /// Supplied by the host through Setup and only invoked with ?., so a window opened without
        /// Setup ignores its buttons instead of throwing.
        /// </summary>
        private Action onClose;
        private Action onValidate;

        /// <summary>
        /// Working copy returned by settings.ToData() in BeforeOpen; the handlers edit it, and its
        /// values are assigned to the saved settings only in BtnValidate.
        /// </summary>
        private GameNewSaveState.Data data;

        /// <summary>
        /// Its choice value is the DIFFICULTY enum as an int: BeforeOpen casts the enum to int and
        /// DifficultyChange casts it back.
        /// </summary>
        [SerializeField] private UIWindowNewGameExtraSettingsOption optDifficulty;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optAwakeningRoom;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optAwakeningTurn;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optExtraNecron;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optNecronLife;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optExtraFight;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optExtraMovement;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optDiscipline;
        [SerializeField] private Toggle toggleSkillCooldown;
        [SerializeField] private Toggle toggleEnhancedExploration;
        [SerializeField] private Toggle toggleNarrativeEvent;
        [SerializeField] private Toggle toggleGlyphEvent;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optBlackstoneModifier;
        [SerializeField] private UIWindowNewGameExtraSettingsOption optCanticle;
        [SerializeField] private GameObject achievementWarningContainer;
        /// <summary>
        /// Per-option markers, hidden in Setup and then shown or hidden by Refresh according to the
        /// matching check on the snapshot.
        /// </summary>
        [SerializeField] private GameObject awakeningRoomAchievementsDisabled;
        [SerializeField] private GameObject awakeningTurnAchievementsDisabled;
        [SerializeField] private GameObject extraNecronAchievementsDisabled;
        [SerializeField] private GameObject necronLifeAchievementsDisabled;
        [SerializeField] private GameObject extraFightAchievementsDisabled;
        [SerializeField] private GameObject narrativeEventAchievementsDisabled;
        [SerializeField] private GameObject glyphEventAchievementsDisabled;
        [SerializeField] private GameObject blackstoneModifierAchievementsDisabled;
        [SerializeField] private GameObject canticleAchievementsDisabled;
        [SerializeField] private GameObject settingsWarningContainer;
        /// <summary>
        /// Labels that Refresh rewrites from the selected difficulty through the two static
        /// formatting helpers.
        /// </summary>
        [SerializeField] private TMPro.TextMeshProUGUI txtDifficultyModifierExtraNecron;
        [SerializeField] private TMPro.TextMeshProUGUI txtDifficultyModifierNecronLife;
        [SerializeField] private TMPro.TextMeshProUGUI txtDifficultyModifierExtraFight;

        /// <summary>
        /// Stores the host's callbacks and resets the markers; BeforeOpen later recomputes them
        /// from the snapshot through Refresh.
        /// </summary>
        public void Setup(UIWindowManager windowManager, Action onClose, Action onValidate)
        {
            this.windowManager = windowManager;
            this.onClose = onClose;
            this.onValidate = onValidate;
            
            // All markers start hidden so none shows before the first Refresh has evaluated the
            // snapshot.
            awakeningRoomAchievementsDisabled.SetActive(false);
            awakeningTurnAchievementsDisabled.SetActive(false);
            extraNecronAchievementsDisabled.SetActive(false);
            necronLifeAchievementsDisabled.SetActive(false);
            extraFightAchievementsDisabled.SetActive(false);
            narrativeEventAchievementsDisabled.SetActive(false);
            glyphEventAchievementsDisabled.SetActive(false);
            blackstoneModifierAchievementsDisabled.SetActive(false);
            canticleAchievementsDisabled.SetActive(false);
        }

        protected override void BeforeOpen()
        {
            // Pushed here and removed in BeforeClose; the two calls must stay paired so the
            // context stack is balanced across open and close.
            GameContextSystem.AddLayer(GameContextDifficultySettings.Instance);
            
            // The snapshot is rebuilt from the saved settings on every opening, so edits made
            // during an earlier opening that was closed without validating are gone.
            var settings = SaveManager.Get().dataArk.Settings;
            data = settings.ToData();
            
            // The toggles are set from the snapshot first so the controls show its values when the
            // window appears.
            toggleSkillCooldown.isOn = data.skillCooldown;
            toggleEnhancedExploration.isOn = data.enhancedExploration;
            toggleNarrativeEvent.isOn = data.narrativeEvent;
            toggleGlyphEvent.isOn = data.glyphEvent;

            // Each selector gets its handler plus the snapshot's current value as the starting
            // choice.
            optDifficulty.Setup(DifficultyChange, (int)data.difficulty);
            optAwakeningRoom.Setup(AwakeningRoomChange, data.awakeningRoom);
            optAwakeningTurn.Setup(AwakeningTurnChange, data.awakeningTurn);
            optExtraNecron.Setup(ExtraNecronChange, data.extraNecron);
            optNecronLife.Setup(NecronLifeChange, data.necronLife);
            optExtraFight.Setup(ExtraFightChange, data.extraFight);
            optExtraMovement.Setup(ExtraMovementChange, data.extraMovement);
            optDiscipline.Setup(DisciplineChange, data.discipline);
            optBlackstoneModifier.Setup(BlackstoneModifierChange, data.blackstoneModifier);
            optCanticle.Setup(CanticleChange, data.canticle);

            // BeforeOpen runs on every opening, so existing listeners are removed before adding;
            // without this each reopening would stack another handler and every click would run
            // the handler and Refresh several times.
            toggleSkillCooldown.onValueChanged.RemoveAllListeners();
            toggleSkillCooldown.onValueChanged.AddListener(SkillCooldownChange);
            toggleEnhancedExploration.onValueChanged.RemoveAllListeners();
            toggleEnhancedExploration.onValueChanged.AddListener(EnhancedExplorationChange);
            toggleNarrativeEvent.onValueChanged.RemoveAllListeners();
            toggleNarrativeEvent.onValueChanged.AddListener(NarrativeEventChange);
            toggleGlyphEvent.onValueChanged.RemoveAllListeners();
            toggleGlyphEvent.onValueChanged.AddListener(GlyphEventChange);
            
            // Brings the warnings and modifier labels in line with the freshly loaded snapshot
            // before any input arrives.
            Refresh();
        }

        /// <summary>
        /// Every selector and toggle handler follows the same pattern: write one field of the
        /// snapshot, then Refresh so the warnings reflect the change at once.
        /// </summary>
        private void DifficultyChange(Choice choice)
        {
            // choice.data holds the enum as an int, matching the (int) cast used when the selector
            // was seeded.
            data.difficulty = (GameplayConfig.DIFFICULTY)choice.data;
            Refresh();
        }
        
        private void AwakeningRoomChange(Choice choice)
        {
            data.awakeningRoom = choice.data;
            Refresh();
        }
        
        private void AwakeningTurnChange(Choice choice)
        {
            data.awakeningTurn = choice.data;
            Refresh();
        }

        private void ExtraNecronChange(Choice choice)
        {
            data.extraNecron = choice.data;
            Refresh();
        }
        
        private void NecronLifeChange(Choice choice)
        {
            data.necronLife = choice.data;
            Refresh();
        }

        private void ExtraFightChange(Choice choice)
        {
            data.extraFight = choice.data;
            Refresh();
        }
        
        private void ExtraMovementChange(Choice choice)
        {
            data.extraMovement = choice.data;
            Refresh();
        }

        private void DisciplineChange(Choice choice)
        {
            data.discipline = choice.data;
            Refresh();
        }
        
        private void BlackstoneModifierChange(Choice choice)
        {
            data.blackstoneModifier = choice.data;
            Refresh();
        }
        
        private void CanticleChange(Choice choice)
        {
            data.canticle = choice.data;
            Refresh();
        }
        
        /// <summary>
        /// The toggle handlers receive the new isOn value from Toggle.onValueChanged and store it
        /// as is.
        /// </summary>
        private void SkillCooldownChange(bool value)
        {
            data.skillCooldown = value;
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

        /// <summary>
        /// Recomputes all derived display state from the snapshot alone, so it can run after any
        /// single change and after loading.
        /// </summary>
        private void Refresh()
        {
            // One general warning appears when the snapshot reports achievements disabled overall;
            // the lines after it mark the individual options responsible.
            achievementWarningContainer.SetActive(data.AchievementsDisabled());
            // The settings warning depends on the game state rather than on the snapshot: it is
            // shown whenever GameStateConfig.InMeta() is false.
            settingsWarningContainer.SetActive(!GameStateConfig.InMeta());
            
            awakeningRoomAchievementsDisabled.SetActive(data.AwakeningRoomAchievementDisabled());
            awakeningTurnAchievementsDisabled.SetActive(data.AwakeningTurnAchievementDisabled());
            extraNecronAchievementsDisabled.SetActive(data.ExtraNecronAchievementDisabled());
            necronLifeAchievementsDisabled.SetActive(data.NecronLifeAchievementDisabled());
            extraFightAchievementsDisabled.SetActive(data.ExtraFightAchievementDisabled());
            narrativeEventAchievementsDisabled.SetActive(data.NarrativeEventAchievementDisabled());
            glyphEventAchievementsDisabled.SetActive(data.GlyphEventAchievementDisabled());
            blackstoneModifierAchievementsDisabled.SetActive(data.BlackstoneModifierAchievementDisabled());
            canticleAchievementsDisabled.SetActive(data.CanticleAchievementDisabled());
            
            // Modifier values are fixed per difficulty. For HARD, NecronLife and ExtraNecron show
            // +25 through the Up format and ExtraFight shows "+1"; a difficulty value with no case
            // here leaves the three labels with their previous text.
            switch (data.difficulty)
            {
                case GameplayConfig.DIFFICULTY.CASUAL:
                    RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, -25, true);
                    RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, -25, true);
                    RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 0, true);
                    break;
                case GameplayConfig.DIFFICULTY.NORMAL:
                    RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, 0, true);
                    RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, 0, true);
                    RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 0, true);
                    break;
                case GameplayConfig.DIFFICULTY.HARD:
                    RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, 25, true);
                    RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, 25, true);
                    RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 1, true);
                    break;
                case GameplayConfig.DIFFICULTY.IMPOSSIBLE:
                    RefreshDifficultyModifierPercent(txtDifficultyModifierNecronLife, 50, true);
                    RefreshDifficultyModifierPercent(txtDifficultyModifierExtraNecron, 50, true);
                    RefreshDifficultyModifierFlat(txtDifficultyModifierExtraFight, 1, true);
                    break;
            }
        }

        /// <summary>
        /// Hands the configured first control to the controller manager so gamepad navigation
        /// starts inside this window.
        /// </summary>
        protected override void AfterOpen()
        {
            ControllerManager.SetSelectedObject(firstSelectable.gameObject);
        }

        protected override IEnumerator BeforeClose()
        {
            // Clears the controller helper and then pops the context layer pushed in BeforeOpen.
            ControllerManager.ControllerHelper.ClearHelper();
            GameContextSystem.RemoveLayer(GameContextDifficultySettings.Instance);
            yield break;
        }

        protected override void AfterClose()
        {
        }
        
        /// <summary>
        /// Writes a localized percentage label and colors it by sign. With invertColor true the
        /// colors swap, so a rise uses ColorConstant.downData and a fall uses upData. Example: -25
        /// takes the Down format with 25 in upData; 0 takes the Up format in white; 50 takes the Up
        /// format in downData.
        /// </summary>
        private static void RefreshDifficultyModifierPercent(TMPro.TextMeshProUGUI txt, int data, bool invertColor)
        {
            var colorUp = ColorConstant.upData;
            var colorDown = ColorConstant.downData;
            if (invertColor)
            {
                colorUp = ColorConstant.downData;
                colorDown = ColorConstant.upData;
            }
            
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
                // The Down format gets the magnitude, so the minus sign must come from the
                // localized string, not from the number.
                txt.text = I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_NewGame_Down_Modifier, Mathf.Abs(data));
                txt.color = colorDown;
            }
        }
        
        /// <summary>
        /// Same color rules as the percentage helper, but builds the text directly. Example: 1
        /// gives "+1", 0 gives "+0" in white, and -2 gives "-2" because int.ToString already
        /// includes the minus sign.
        /// </summary>
        private static void RefreshDifficultyModifierFlat(TMPro.TextMeshProUGUI txt, int data, bool invertColor)
        {
            var colorUp = ColorConstant.upData;
            var colorDown = ColorConstant.downData;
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
        /// Only notifies the host; the snapshot is not written back, so edits made since opening
        /// are dropped.
        /// </summary>
        public void BtnClose()
        {
            onClose?.Invoke();
        }

        /// <summary>
        /// Copies every snapshot field into the saved settings, then notifies the host, so the
        /// callback already sees the new values. The chosen difficulty goes into both
        /// StartDifficulty and Difficulty.
        /// </summary>
        public void BtnValidate()
        {
            var settings = SaveManager.Get().dataArk.Settings;
            settings.StartDifficulty = data.difficulty;
            settings.Difficulty = data.difficulty;
            settings.AwakeningRoom = data.awakeningRoom;
            settings.AwakeningTurn = data.awakeningTurn;
            settings.ExtraNecron = data.extraNecron;
            settings.NecronLife = data.necronLife;
            settings.ExtraFight = data.extraFight;
            settings.ExtraMovement = data.extraMovement;
            settings.Discipline = data.discipline;
            settings.SkillCooldown = data.skillCooldown;
            settings.EnhancedExploration = data.enhancedExploration;
            settings.NarrativeEvent = data.narrativeEvent;
            settings.GlyphEvent = data.glyphEvent;
            settings.BlackstoneModifier = data.blackstoneModifier;
            settings.Canticle = data.canticle;
            
            onValidate?.Invoke();
        }
    }
}
