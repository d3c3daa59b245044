/*
 * Hosts at most one skill tooltip at a time. ShowFull instantiates a tooltip prefab for a new
 * skill and then initializes and shows it; it uses the info display's custom prefab when one is
 * set. Asking again for the same skill keeps the existing instance and only initializes it again.
 * Hide destroys the instance and forgets the skill, and Refresh forwards to the current tooltip,
 * if there is one.
 */
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    public class UISkillInfoContainer : MonoBehaviour, IUIElement
    {
        [SerializeField]
        private GameObject prefabSkillInfo;

        [SerializeField]
        private GameObject skillInfoContainer;

        private ISkill currentSkill;
        private GameObject currentSkillInfoBase;

        public void Initialize()
        {
        }

        public void Hide()
        {
            if (this.currentSkillInfoBase != null)
            {
                Destroy(this.currentSkillInfoBase.gameObject);
            }

            this.currentSkill = null;

            this.gameObject.SetActive(false);
        }

        public void ShowFull(ISkill skill)
        {
            if (skill == null)
            {
                return;
            }

            this.Show(skill);

            this.currentSkillInfoBase.GetComponent<IUISkillInfo>().Show();
        }

        private void Show(ISkill skill)
        {
            // Skills are compared by reference; a different one runs Hide first, which destroys
            // the old instance and deactivates the object before it is activated again.
            if (skill != this.currentSkill)
            {
                this.Hide();

                this.currentSkill = skill;

                this.gameObject.SetActive(true);


                SkillBehaviourInfoDisplay skillInfo = skill.Get<SkillBehaviourInfoDisplay>();

                GameObject prefab = prefabSkillInfo;
                if(skillInfo != null && skillInfo.customSkillInfo != null)
                {
                    prefab = skillInfo.customSkillInfo;
                }

                this.currentSkillInfoBase = Instantiate(prefab, this.skillInfoContainer.transform);
                this.currentSkillInfoBase.transform.localPosition = Vector3.zero;
            }

            this.currentSkillInfoBase.GetComponent<IUISkillInfo>().Initialize(skill);
        }

        public void Refresh()
        {
            if (this.currentSkillInfoBase == null)
            {
                return;
            }

            this.currentSkillInfoBase.GetComponent<IUISkillInfo>().Refresh();
        }
    }
}
