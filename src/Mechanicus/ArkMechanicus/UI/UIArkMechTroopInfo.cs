/*
 * Fills a troop unit's sheet from its EntityData: name, avatar sprite and material, a life gauge
 * set from the unit's maximum attributes, the mission deployment cost, the cognition cost and a
 * button list of its skills. It then passes the same data to every other IUIArkMechEntityData
 * component below it, inactive ones included. Every serialized widget is optional and is skipped
 * when unset.
 */
using System.Globalization;
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Sheet of a troop unit: name, portrait, full life and armour, deployment costs and a button
    /// for each of its skills. The other entity widgets under it are filled with the same unit.
    /// </summary>
    public class UIArkMechTroopInfo : MonoBehaviour, IUIArkMechEntityData
    {
        [SerializeField]
        private TextMeshProUGUI txtName;
        [SerializeField]
        private Image portrait;
        [SerializeField]
        private HUDEntityLife hudEntityLife;
        [SerializeField]
        private UIArkMechCostHandler costHandler;
        [SerializeField]
        private TextMeshProUGUI txtCognitionCost;
        [SerializeField]
        private UIPrefabContainer skillContainer;

        public void Populate(EntityData data)
        {
            // A null unit leaves the sheet and every child widget unchanged.
            if (data == null)
            {
                return;
            }

            if (txtName != null)
            {
                txtName.text = data.GetName();
            }

            if (portrait != null)
            {
                portrait.sprite = data.baseData.sprAvatar;
                portrait.material = data.baseData.matAvatar;
            }

            if (hudEntityLife != null)
            {
                int lifeMax = (int)data.attributes.GetValue<AttributeHPMax>();
                hudEntityLife.Reveal();
                // Both health values get the maximum, so the unit always shows at full life, for
                // instance 12 of 12.
                hudEntityLife.SetHealth(lifeMax, lifeMax, false);
                hudEntityLife.SetArmorPhysical((int)data.attributes.GetValue<AttributeArmorPhysicalMax>());
                hudEntityLife.SetArmorEnergetic((int)data.attributes.GetValue<AttributeArmorEnergeticMax>());
            }

            if (costHandler != null)
            {
                costHandler.Initialize(data.baseData.GetMissionDeploymentCost());
            }

            if (txtCognitionCost != null)
            {
                txtCognitionCost.text = data.GetDeploymentCognitionCost().ToString(CultureInfo.InvariantCulture);
            }

            PopulateSkills(data);

            // GetComponentsInChildren also returns components on this object itself, this sheet
            // included. The reference check keeps it from populating itself again and recursing
            // without end.
            foreach (IUIArkMechEntityData widget in GetComponentsInChildren<IUIArkMechEntityData>(true))
            {
                if (!ReferenceEquals(widget, this))
                {
                    widget.Populate(data);
                }
            }
        }

        private void PopulateSkills(EntityData data)
        {
            if (skillContainer == null)
            {
                return;
            }

            // Old buttons are removed first, so that repeated Populate calls do not pile up
            // buttons.
            skillContainer.Clear();
            GameObject prefab = AssetLibrary.Get<UILibrary>().prBtnSkillLog;
            foreach (ISkill skill in ((Mechanicus.Data.Entities.IEquipable)data).GetEquipedSkills())
            {
                SkillBehaviourType type = skill.GetBehaviourType();
                // Skills whose behaviour type is NOT_DISPLAYED are left out. A skill with no
                // behaviour type is still shown.
                if (type != null && type.Is(SkillBehaviourType.TYPE.NOT_DISPLAYED))
                {
                    continue;
                }

                GameObject instance = Instantiate(prefab);
                IBtnEquipment button = instance.GetComponentInChildren<IBtnEquipment>();
                // An instance with no IBtnEquipment in it is destroyed instead of being added to
                // the list.
                if (button == null)
                {
                    Destroy(instance);
                    continue;
                }

                button.Initialize(skill.GetEquipment(), skill);
                skillContainer.Push(instance.transform);
            }
        }
    }
}
