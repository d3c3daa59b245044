/*
 * Base class for the skill tooltip panel, generic over the skill type it reads. The container
 * calls the explicit IUISkillInfo.Initialize, which stores the skill, activates the object and
 * hands off to the subclass Initialize. Refresh then rebuilds each part in turn: name and
 * description, stat lines, cognition cost icons, the machine spirit block and background, and the
 * cooldown and use widgets. The cooldown and use steps clear the shared hasOnlyStats flag that
 * Refresh sets first, and the flag is read only after every step has run. A skill without a
 * SkillBehaviourInfoDisplay gets an empty description, no stat lines and hidden cooldown and use
 * widgets.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.I2Localization;
using Mechanicus.Config;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Dungeon.UI
{
    public abstract class UISkillInfo<T> : MonoBehaviour, IUISkillInfo where T : ISkill
    {
        [SerializeField]
        private TextMeshProUGUI labelSkillName;
        [SerializeField]
        private TextMeshProUGUI labelDescription;

        [SerializeField]
        private Transform cognitionContainer;
        [SerializeField]
        private GameObject prCognition;

        [SerializeField]
        private Transform statContainer;
        [SerializeField]
        private GameObject prSkillStatSeparator;
        [SerializeField]
        private UISkillInfoStat prSkillStat;
        [SerializeField]
        private UISkillInfoStatUse prSkillStatUse;

        [SerializeField]
        private Image prMachineSpiritGaugeItem;
        [SerializeField]
        private GameObject prMachineSpiritWarning;

        [SerializeField]
        private UISkillInfoStat statCooldown;

        [SerializeField]
        private UISkillInfoStat statUse;

        [SerializeField]
        private HorizontalLayoutGroup statLayoutGroup;

        [SerializeField]
        private GameObject machineSpiritContainer;
        [SerializeField]
        private TextMeshProUGUI txtMachineSpiritDescription;

        [SerializeField]
        private GameObject bgMain;
        [SerializeField]
        private GameObject bgMainMachineSpirit;

        /// <summary>
        /// Stays true unless Refresh shows a cooldown or use widget; it decides the stat row
        /// alignment at the end of Refresh.
        /// </summary>
        private bool hasOnlyStats;

        [SerializeField]
        private GameObject firstSelectable;

        protected abstract void Initialize();

        void IUISkillInfo.Initialize(ISkill skill)
        {
            // The skill is stored before the subclass Initialize runs, because that method may
            // read it; a skill that is not a T throws at this cast.
            this.skill = (T)skill;
            gameObject.SetActive(true);
            this.Initialize();
        }

        protected T skill;

        public virtual void Refresh()
        {
            // Reset before the steps below, because RefreshCooldown and RefreshUse can set it to
            // false.
            this.hasOnlyStats = true;
            this.RefreshInfo();
            this.RefreshStat();
            this.RefreshCognition();
            this.RefreshMachineSpirit();
            this.RefreshCooldown();
            this.RefreshUse();


            // With only stat lines the row is centred; once a cooldown or use widget joins, it
            // aligns left.
            if (hasOnlyStats)
            {
                this.statLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
            }
            else
            {
                this.statLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
            }
        }

        void IUISkillInfo.Show()
        {
            gameObject.SetActive(true);
        }

        private void RefreshInfo()
        {
            // The skill must carry a SkillBehaviourDescription, because its result is used here
            // without a null check.
            this.labelSkillName.text = skill.Get<SkillBehaviourDescription>().skillName.TranslateAndFormat();

            SkillBehaviourInfoDisplay skillInfo = skill.Get<SkillBehaviourInfoDisplay>();

            if (skillInfo == null)
            {
                this.labelDescription.text = string.Empty;
                return;
            }

            string _description = string.Empty;

            // In the meta game, an info display flagged notUseInMeta falls back to the skill's own
            // description lines, as useSkillDescription does below. Otherwise the info display's
            // own lines are used.
            if (GameStateConfig.InMeta() && skillInfo.notUseInMeta)
            {
                foreach (ILocalizable label in skill.Get<SkillBehaviourDescription>().GetDescription())
                {
                    _description += (label.Translate() + "\n");
                }
                // Lines are joined with newlines and Trim drops the trailing one, so the lines A
                // and B give "A\nB".
                this.labelDescription.text = _description.Trim();
                return;
            }

            if (skillInfo.useSkillDescription)
            {
                foreach (ILocalizable label in skill.Get<SkillBehaviourDescription>().GetDescription())
                {
                    _description += (label.Translate() + "\n");
                }

                this.labelDescription.text = _description.Trim();
                return;
            }


            foreach (ILocalizable label in skillInfo.GetDescription())
            {
                _description += (label.Translate() + "\n");
            }

            this.labelDescription.text = _description.Trim();
        }

        private void RefreshStat()
        {
            if (this.statContainer == null)
            {
                return;
            }

            // Destroy takes effect at the end of the frame, so no child is skipped while the
            // transform is being enumerated.
            foreach (Transform child in this.statContainer)
            {
                Destroy(child.gameObject);
            }

            SkillBehaviourInfoDisplay skillInfo = skill.Get<SkillBehaviourInfoDisplay>();

            if (skillInfo == null)
            {
                return;
            }

            bool hasUse = false;

            if (skillInfo.stats == null)
            {
                return;
            }

            int nLine = 0;
            foreach (SkillStat stat in skillInfo.stats)
            {
                // Stats whose AddPrefabStat returns false get no line and are not counted in
                // nLine.
                if (!stat.AddPrefabStat())
                {
                    continue;
                }


                // A separator goes before every shown stat except the first; with stats A
                // (skipped), B and C, the result is B, separator, C.
                if (hasUse || nLine > 0)
                {
                    Instantiate(this.prSkillStatSeparator, statContainer);
                    hasUse = false;
                }

                var statItem = Instantiate(this.prSkillStat, statContainer);

                statItem.Initialize(skill, stat);
                ++nLine;
            }
        }

        private void RefreshCognition()
        {
            // Old cost icons are cleared first, so a cost of zero or no cost behaviour leaves the
            // container empty.
            foreach (Transform child in this.cognitionContainer)
            {
                Destroy(child.gameObject);
            }

            SkillBehaviourTacticalPointCost skillCost = skill.Get<SkillBehaviourTacticalPointCost>();

            if (skillCost == null)
            {
                return;
            }

            if (skillCost.GetCost() == 0)
            {
                return;
            }

            // Adds one cognition icon per point of cost, so a cost of 3 adds three prefabs; a
            // negative cost adds none.
            for (int i = 0; i < skillCost.GetCost(); i++)
            {
                Instantiate(prCognition, cognitionContainer);
            }
        }

        private void RefreshMachineSpirit()
        {
            // The background is decided first and does not depend on whether the machine spirit
            // text is shown below.
            RefreshBgMain();

            SkillBehaviourMachineSpirit skillMS = skill.Get<SkillBehaviourMachineSpirit>();

            if (skillMS != null && skillMS.GetDescription().Any())
            {
                this.machineSpiritContainer.gameObject.SetActive(true);
                this.txtMachineSpiritDescription.gameObject.SetActive(true);

                string _descriptionMS = string.Empty;
                foreach (ILocalizable label in skillMS.GetDescription())
                {
                    _descriptionMS += label.Translate() + "\n";
                }

                // Unlike the main description, this text keeps its trailing newline.
                this.txtMachineSpiritDescription.text = _descriptionMS;
                return;
            }

            this.machineSpiritContainer.gameObject.SetActive(false);
            this.txtMachineSpiritDescription.gameObject.SetActive(false);
        }

        private void RefreshBgMain()
        {
            // The normal background is the default. The machine spirit background replaces it only
            // when the skill's equipment has machine spirit data that reports angry; no equipment
            // or no data keeps the default.
            bgMain.gameObject.SetActive(true);
            bgMainMachineSpirit.gameObject.SetActive(false);

            IEquipment equipment = skill.GetEquipment();

            if (equipment == null)
            {
                return;
            }

            EquipmentBehaviourMachineSpiritData ms = equipment.GetData<EquipmentBehaviourMachineSpiritData>();

            if (ms == null)
            {
                return;
            }

            if (ms.IsAngry())
            {
                bgMain.gameObject.SetActive(false);
                bgMainMachineSpirit.gameObject.SetActive(true);
            }
        }

        private void RefreshCooldown()
        {
            statCooldown.gameObject.SetActive(false);

            SkillBehaviourInfoDisplay skillInfo = skill.Get<SkillBehaviourInfoDisplay>();

            if (skillInfo == null || skillInfo.stats == null)
            {
                return;
            }

            // Only the first SkillStatCooldown in the list is shown, even if several exist.
            SkillStatCooldown stat = null;
            foreach (SkillStat item in skillInfo.stats)
            {
                SkillStatCooldown stat2 = item as SkillStatCooldown;

                if (stat2 != null)
                {
                    stat = stat2;
                    break;
                }
            }

            if (stat == null)
            {
                return;
            }

            statCooldown.gameObject.SetActive(true);

            statCooldown.Initialize(skill, stat);
            // A shown cooldown widget makes Refresh align the stat row left.
            this.hasOnlyStats = false;
        }

        private void RefreshUse()
        {
            statUse.gameObject.SetActive(false);

            SkillBehaviourInfoDisplay skillInfo = skill.Get<SkillBehaviourInfoDisplay>();

            if (skillInfo == null)
            {
                return;
            }


            // The use widget stays hidden in the meta game and whenever displayUse is off.
            if (!skillInfo.displayUse || GameStateConfig.InMeta())
            {
                return;
            }

            statUse.gameObject.SetActive(true);

            // Passing a null stat makes UISkillInfoStat.Initialize only store the skill, so the
            // widget keeps its prefab texts and icons.
            statUse.Initialize(skill, null);
            this.hasOnlyStats = false;



        }
    }
}
