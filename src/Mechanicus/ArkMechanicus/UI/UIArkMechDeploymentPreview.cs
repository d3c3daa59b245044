/*
 * Populate fills each assigned field from the deployment, skipping any that is not set, and moves
 * the panel last. A null deployment leaves the whole panel as it was, position included. With no
 * mission the name is cleared but the sector image keeps its previous state.
 */
using System.Globalization;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Campaign tooltip for one past deployment: mission name, sector art, the alarm level it left
    /// and the size of the force sent. It is placed at the pointer, shifted by offset.
    /// </summary>
    public class UIArkMechDeploymentPreview : UIPanel
    {
        [SerializeField]
        private TextMeshProUGUI txtMissionName;
        [SerializeField]
        private Image imgSector;
        [SerializeField]
        private TextMeshProUGUI txtAwakening;
        [SerializeField]
        private TextMeshProUGUI txtTroops;
        [SerializeField]
        private TextMeshProUGUI txtCanticles;
        [SerializeField]
        private Vector2 offset = new Vector2(0f, 40f);

        public void Populate(Deployment deployment, Vector2 mousePosition)
        {
            if (deployment == null)
            {
                return;
            }

            Mission mission = deployment.Mission;
            if (txtMissionName != null)
            {
                // Translated first, then upper-cased.
                txtMissionName.text = mission != null ? I2LocalizationManager.TranslateAndFormat(mission.missionName).ToUpper() : string.Empty;
            }

            if (imgSector != null && mission != null)
            {
                // Art is looked up by the mission's tileset; the image is hidden when that tileset
                // has no sector config.
                var sectorConfig = AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(mission.tileset);
                imgSector.gameObject.SetActive(sectorConfig != null);
                if (sectorConfig != null)
                {
                    imgSector.sprite = sectorConfig.sectorIllustration;
                }
            }

            if (txtAwakening != null)
            {
                // A deployment without a gauge shows 0%.
                int alarm = deployment.awakeGauge != null ? (int)deployment.awakeGauge.GetCurrentAlarmLevel() : 0;
                txtAwakening.text = alarm.ToString(CultureInfo.InvariantCulture) + "%";
            }

            if (txtTroops != null)
            {
                // A null troop list shows 0.
                int troops = deployment.Troops != null ? deployment.Troops.Count : 0;
                txtTroops.text = troops.ToString(CultureInfo.InvariantCulture);
            }

            if (txtCanticles != null)
            {
                // A null canticle list shows 0.
                int canticles = deployment.Canticles != null ? deployment.Canticles.Count : 0;
                txtCanticles.text = canticles.ToString(CultureInfo.InvariantCulture);
            }

            // Only x and y follow the pointer, moved by offset in the same units; z is kept from
            // the current position.
            transform.position = new Vector3(mousePosition.x + offset.x, mousePosition.y + offset.y, transform.position.z);
        }
    }
}
