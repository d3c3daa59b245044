/*
 * Shows or hides the machine spirit block and the angry look of a weapon frame.
 * SetMachineSpiritWeapon keeps the equipment only when a machine spirit comes with it, then
 * refreshes. Refresh reads the anger from the equipment's machine spirit data, so the frame shows
 * a change in anger only after Refresh is called again.
 */
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Weapon button frame. For gear with a machine spirit it shows the spirit block, and the
    /// angry look while the spirit is angry, which turns the weapon's skills into their machine
    /// spirit versions.
    /// </summary>
    public class UIWeapon : MonoBehaviour
    {
        [SerializeField]
        private GameObject machineSpiritContainer;
        [SerializeField]
        private GameObject machineSpiritAngry;
        [SerializeField]
        private Image imgFrame;
        [SerializeField]
        private Color colorFrameNormal = Color.white;
        [SerializeField]
        private Color colorFrameAngry = new Color(0.68235296f, 0f, 0f);

        private IEquipment equipment;

        /// <summary>
        /// Read from the equipment's data on each access. It is false with no spirit equipment or
        /// no machine spirit data.
        /// </summary>
        public bool IsAngry
        {
            get
            {
                if (equipment == null)
                {
                    return false;
                }

                EquipmentBehaviourMachineSpiritData data = equipment.GetData<EquipmentBehaviourMachineSpiritData>();
                return data != null && data.IsAngry();
            }
        }

        public void SetMachineSpiritWeapon(IEquipment equipment, EquipmentBehaviourMachineSpirit machineSpirit, ISkill skill)
        {
            // A null spirit clears the equipment, so the frame shows no spirit block and no angry
            // look, and its colour is normal.
            this.equipment = machineSpirit != null ? equipment : null;
            Refresh();
        }

        public void Refresh()
        {
            bool hasSpirit = equipment != null;
            bool angry = IsAngry;

            if (machineSpiritContainer != null)
            {
                machineSpiritContainer.SetActive(hasSpirit);
            }
            if (machineSpiritAngry != null)
            {
                machineSpiritAngry.SetActive(angry);
            }
            if (imgFrame != null)
            {
                imgFrame.color = angry ? colorFrameAngry : colorFrameNormal;
            }
        }
    }
}
