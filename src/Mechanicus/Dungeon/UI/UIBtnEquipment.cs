/*
 * Equipment skill buttons: a generic base binds an equipment and a skill to a Unity Button, a
 * UIStateButton and a UISkillButton on the same object. It keeps the button's interactable state
 * in step with the skill through UpdateButton, which runs again on setup, focus, blur, enable,
 * refresh and pointer enter or exit. Clicks become InputEvents dispatches that prepare or execute
 * the skill. In the meta game state, hovering shows the skill in the current window's info
 * container instead. The weapon subclass adds machine spirit weapon display, a jump to the
 * discipline unlock menu, and gamepad clicks that play a failure sound.
 */
#region

using System.Collections;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#endregion

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Guarantees the UISkillButton that the SkillButton getter fetches with GetComponent.
    /// </summary>
    [RequireComponent(typeof(UISkillButton))]
    public abstract class UIBtnEquipment<T> : MonoBehaviour, IBtnEquipment, IPointerEnterHandler, IPointerExitHandler,
        IPointerClickHandler where T : IEquipment
    {
        [SerializeField] protected Button button;

        [SerializeField] protected GameObject inMeleeContainer;

        /// <summary>
        /// Fetched lazily by StateButton; GetComponent runs again only while the cached value is
        /// null or destroyed.
        /// </summary>
        private UIStateButton stateButton;
        protected T equipment;
        protected ISkill skill;
        /// <summary>
        /// Set only through IBtnEquipment.Enable and Disable; while true, clicks are ignored and
        /// pointer enter or exit skip UpdateButton, so hovering cannot turn the button back on.
        /// </summary>
        protected bool isDisabled;

        protected UIStateButton StateButton
        {
            get
            {
                if (stateButton == null)
                    stateButton = GetComponent<UIStateButton>();
                return stateButton;
            }
        }

        private UISkillButton skillButton;

        protected UISkillButton SkillButton
        {
            get
            {
                if (!skillButton)
                    skillButton = GetComponent<UISkillButton>();
                return skillButton;
            }
        }

        /// <summary>
        /// The checks run in order: in meta the button is always enabled; otherwise an unusable
        /// skill disables it; an executable task whose CanExecute reports any error disables it;
        /// every other case enables it. A task that is not executable therefore stays enabled even
        /// when CanExecute reports an error.
        /// </summary>
        protected void UpdateButton()
        {
            if (GameStateConfig.InMeta())
            {
                if (inMeleeContainer != null)
                    inMeleeContainer.SetActive(false);
                button.interactable = true;
                StateButton.Enable();
                return;
            }

            // The melee marker is cleared first so it shows only when the current error is
            // IS_AGGRO_IN_MELEE.
            if (inMeleeContainer != null)
                inMeleeContainer.SetActive(false);

            if (!SearchISkillConstraints.Usable(skill))
            {
                if (skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.IS_AGGRO_IN_MELEE &&
                    inMeleeContainer != null)
                    inMeleeContainer.SetActive(true);

                button.interactable = false;
                StateButton.Disable();
                return;
            }

            if (skill.GetBehaviourTask().IsExecutable() &&
                skill.GetInfo().CanExecute() != ActionErrorConfig.ERROR.NONE)
            {
                if (skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.IS_AGGRO_IN_MELEE &&
                    inMeleeContainer != null)
                    inMeleeContainer.SetActive(true);

                button.interactable = false;
                StateButton.Disable();
            }
            else
            {
                button.interactable = true;
                StateButton.Enable();
            }
        }

        protected void SetEquipment(IEquipment equipment)
        {
            // A hard cast: equipment that is not a T throws InvalidCastException here.
            this.equipment = (T) equipment;
        }

        /// <summary>
        /// The skill is stored and the skill button is set up before UpdateButton, which reads the
        /// stored skill.
        /// </summary>
        protected virtual void SetSkill(ISkill skill)
        {
            this.skill = skill;
            SkillButton.Setup(skill);

            UpdateButton();
        }

        #region IMPLEMENTATION

        GameObject IBtnEquipment.GetGameObject()
        {
            return gameObject;
        }

        void IBtnEquipment.Initialize(IEquipment equipment, ISkill skill)
        {
            // Equipment must be set before the skill, because the weapon override of SetSkill
            // reads equipment.
            SetEquipment(equipment);
            SetSkill(skill);
        }

        /// <summary>
        ///     Indieque si le bouton contient une skill ou non.
        /// </summary>
        public bool HasSkill()
        {
            return skill != null;
        }

        public bool HasEquipement()
        {
            return equipment != null;
        }

        /// <summary>
        ///     Vide le bouton.
        /// </summary>
        public void Empty()
        {
            SkillButton.Empty();
        }

        public ISkill GetSkill()
        {
            return skill;
        }

        void IBtnEquipment.Enable()
        {
            // Enable recomputes the state instead of forcing it on, so an unusable skill stays
            // disabled after Enable.
            isDisabled = false;
            UpdateButton();
        }

        void IBtnEquipment.Disable()
        {
            // Disable sets the state directly and does not call UpdateButton.
            isDisabled = true;
            button.interactable = false;
            StateButton.Disable();
        }


        /// <summary>
        ///     Indique a ce bouton d'arme que ce bouton est maintenant selectionné pour de l'action.
        ///     Opère sur le fait que sélectionner un bouton de context désélectionne l'autre.
        /// </summary>
        public void Focus()
        {
            SkillButton.Focus();
            UpdateButton();
        }

        /// <summary>
        ///     Indique a ce bouton d'arme que ce bouton est plus sélectionné pour de l'action.
        ///     Opère sur le fait que sélectionner un bouton de context désélectionne l'autre.
        /// </summary>
        public void Blur()
        {
            SkillButton.Blur();
            UpdateButton();
        }

        void IBtnEquipment.Trigger()
        {
            // Passes null event data; neither the base nor the weapon override of OnPointerClick
            // reads it.
            OnPointerClick(null);
        }

        void IBtnEquipment.Refresh()
        {
            UpdateButton();
        }
        #endregion

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            // The hover sound plays only for an interactable button that has a skill with a sound
            // behaviour.
            if (skill != null && button.interactable)
            {
                var skillBehaviourSound = skill.Get<SkillBehaviourSound>();
                if (skillBehaviourSound != null)
                    gameObject.SafePlayOneShot(skillBehaviourSound.GetHoverEvent());
            }

            if (GameStateConfig.InMeta())
            {
                // The lookup searches the current window's children, inactive ones included, and
                // shows this button's skill even when it is null.
                var infoContainer = ArkMechanicus.UI.UIArkMechanicus.currentWindow.GetGameObject()
                    .GetComponentInChildren<UISkillInfoContainer>(true);

                if (infoContainer != null)
                    infoContainer.ShowFull(skill);
            }

            // Dispatched whether or not a skill is set.
            InputEvents.OnBtnSkillPointerEnter.Dispatch(skill);
            if (!isDisabled)
                UpdateButton();
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (GameStateConfig.InMeta())
            {
                var infoContainer = ArkMechanicus.UI.UIArkMechanicus.currentWindow.GetGameObject()
                    .GetComponentInChildren<UISkillInfoContainer>(true);

                if (infoContainer != null)
                    infoContainer.Hide();
            }

            InputEvents.OnBtnSkillPointerExit.Dispatch(skill);
            // Exit refreshes only enabled buttons, so it never undoes a disable.
            if (!isDisabled)
                UpdateButton();
        }


        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isDisabled)
                return;

            // A preparable task always dispatches prepare with the current interactable flag, so
            // listeners also see clicks on disabled buttons; other skills dispatch execute only
            // when usable with no error.
            if (skill.GetBehaviourTask().IsPreparable())
                InputEvents.OnBtnSkillPrepareClicked.Dispatch(skill, button.interactable);
            else if (SearchISkillConstraints.Usable(skill) && skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.NONE)
                InputEvents.OnBtnSkillExecuteClicked.Dispatch(skill);
        }
    }

    /// <summary>
    /// Weapon button that accepts any IEquipment.
    /// </summary>
    public class UIBtnEquipmentWeapon : UIBtnEquipment<IEquipment>
    {
        [SerializeField] private UIWeapon uiWeapon;

        protected override void SetSkill(ISkill skill)
        {
            base.SetSkill(skill);

            // The base call has already stored the skill and updated the button, so this guard
            // skips only the machine spirit display.
            if (skill == null || equipment == null)
                return;

            // Dans le cadre d'une équipement chair
            var equipmentBehaviourMachineSpirit = equipment.Get<EquipmentBehaviourMachineSpirit>();
            if (equipmentBehaviourMachineSpirit != null)
                uiWeapon.SetMachineSpiritWeapon(equipment, equipmentBehaviourMachineSpirit, skill);
        }
        
        /// <summary>
        /// Envoit sur l'arbre de talents d'une discipline de l'escouade.
        /// </summary>
        public void GoToDisciplineUnlockMenu()
        {
            // With the default of zero frames, the coroutine has no yield before the action, so it
            // runs during the StartCoroutine call itself.
            StartCoroutine(CrtDelayedAction(() =>
            {
                // Pushes the discipline unlock context as a layer on the MAIN index, then lets the
                // controller pick a selection in it.
                GameContextSystem.AddLayer(
                    GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance,
                    GameContextSystem.INDEX.MAIN);

                ControllerManager.AutoSelectObject();
            }));
        }

        public void GamepadClick()
        {
            // Gamepad clicks are ignored entirely in meta.
            if (GameStateConfig.InMeta()) return;

            if (isDisabled)
                return;

            if (skill.GetBehaviourTask().IsPreparable())
                InputEvents.OnBtnSkillPrepareClicked.Dispatch(skill, button.interactable);
            else if (SearchISkillConstraints.Usable(skill) && skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.NONE)
                InputEvents.OnBtnSkillExecuteClicked.Dispatch(skill);

            // The failure sound plays after any dispatch, so a non-interactable preparable skill
            // both dispatches prepare and plays it.
            if (!button.interactable)
            {
                SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_bouton_impossible_Fight");
            }
        }

        private IEnumerator CrtDelayedAction(System.Action func, int frames = 0)
        {
            // Each yield of 0 waits one frame.
            for (var i = 0; i < frames; i++)
                yield return 0;

            func.Invoke();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (GameStateConfig.InMeta()) return;

            base.OnPointerClick(eventData);

            // After Disable the button is not interactable, so a click on it returns early in the
            // base but still plays this sound.
            if (!button.interactable)
            {
                SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_bouton_impossible_Fight");
            }
        }
    }
}
