/*
 * Hover handler for one branch's description area. Populate stores the branch, its banner image
 * and the shared hint label, and greys the banner unless the branch is flagged unlocked. Pointer
 * enter shows the branch description at full alpha with a white banner. Pointer exit restores the
 * generic info text at alpha 0.25 and greys a locked banner again.
 */
using Mechanicus.Data.Customizations;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechSkillTreeDescription : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler
    {
        private void Start()
        {
        }

        /// <summary>
        /// Must run before any pointer event, because both handlers use the fields set here.
        /// </summary>
        public void Populate(SkillTreeBranch skillTreeBranch, Image branchIcon, TextMeshProUGUI description, bool unlockedBranch)
        {
            this.skillTreeBranch = skillTreeBranch;
            this.branchIcon = branchIcon;
            this.description = description;
            this.unlockedBranch = unlockedBranch;
            if (!unlockedBranch)
            {
                branchIcon.color = new Color(0.75f, 0.75f, 0.75f);
            }
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            this.description.text = this.skillTreeBranch.branchDescription.TranslateAndFormat(new object[0]);
            this.description.color = new Color(UIArkMechSkillTree.colorDefault.r, UIArkMechSkillTree.colorDefault.g, UIArkMechSkillTree.colorDefault.b, 1f);
            this.branchIcon.color = Color.white;
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            this.description.text = I2.Loc.ScriptLocalization.HUB.Customization_Discipline_Info;
            this.description.color = new Color(UIArkMechSkillTree.colorDefault.r, UIArkMechSkillTree.colorDefault.g, UIArkMechSkillTree.colorDefault.b, 0.25f);
            if (!this.unlockedBranch)
            {
                this.branchIcon.color = new Color(0.75f, 0.75f, 0.75f);
            }
        }

        private SkillTreeBranch skillTreeBranch;

        private Image branchIcon;

        private TextMeshProUGUI description;

        private bool unlockedBranch;
    }
}
