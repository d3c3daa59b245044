/*
 * Skill button for a skillable node. Initialize, through IBtnSkill, stores the node and the skill,
 * calls the Configure hook, then sets interactability and the icon from the skill's state. Pointer
 * enter and exit dispatch InputEvents only when a skill is set. A click dispatches prepare only on
 * an interactable button whose task is preparable. The two concrete subclasses add nothing.
 */
#region

using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#endregion

namespace Mechanicus.Dungeon.UI
{
    public abstract class UIBtnSkill : MonoBehaviour, IBtnSkill, IPointerEnterHandler, IPointerExitHandler,
        IPointerClickHandler
    {
        [SerializeField] protected Image imgIcon;
        [SerializeField] protected Button button;

        protected INodeSkillable nodeSkillable;
        protected ISkill skill;

        /// <summary>
        /// An empty hook that runs before UpdateButton and UpdateIcon.
        /// </summary>
        public virtual void Configure()
        {
        }

        protected void UpdateIcon()
        {
            var skillBehaviourIcons = skill.Get<SkillBehaviourIcons>();
            // Without an icons behaviour, the icon's sprite and colour keep their previous values.
            if (skillBehaviourIcons == null)
                return;
            imgIcon.sprite = skillBehaviourIcons.GetIcon();

            // Unusable skills get the disabled colour; usable ones take their colour from
            // SkillBehaviourMainBar.
            if (!SearchISkillConstraints.Usable(skill))
            {
                imgIcon.color = ColorConstant.disableSkill;
                return;
            }

            var skillBehaviourMainBar = skill.Get<SkillBehaviourMainBar>();
            imgIcon.color = skillBehaviourMainBar.GetUseColor();
        }

        /// <summary>
        /// Interactable only when the skill is usable and CanExecute reports NONE; unlike the
        /// equipment button, this check does not involve the behaviour task.
        /// </summary>
        protected void UpdateButton()
        {
            if (!SearchISkillConstraints.Usable(skill))
            {
                button.interactable = false;
                return;
            }

            if (skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.NONE)
                button.interactable = true;
            else
                button.interactable = false;
        }

        protected void SetSkill(ISkill skillExecutable)
        {
            skill = skillExecutable;
        }

        void IBtnSkill.Initialize(INodeSkillable nodeSkillable, ISkill skillExecutable)
        {
            this.nodeSkillable = nodeSkillable;
            SetSkill(skillExecutable);

            Configure();
            UpdateButton();
            UpdateIcon();
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            if (skill == null)
                return;

            InputEvents.OnBtnSkillPointerEnter.Dispatch(skill);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            if (skill == null)
                return;

            InputEvents.OnBtnSkillPointerExit.Dispatch(skill);
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!button.interactable)
                return;

            // A non-preparable skill does nothing when clicked here.
            if (skill.GetBehaviourTask().IsPreparable())
                InputEvents.OnBtnSkillPrepareClicked.Dispatch(skill, button.interactable);
        }
    }

    public class UIBtnSkillBase : UIBtnSkill
    {
    }

    public class UIBtnSkillReload : UIBtnSkill
    {
    }
}
