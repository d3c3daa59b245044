/*
 * Builds the Ark campaign overview panel. It fills six sector tiles from the library's sector
 * configs and the save's story state, places one pointer per saved deployment along the awakening
 * gauge, and shows two character messages while the panel is open. Populate must run before Open,
 * because Populate creates the pointers and records the first one, and Open hands that pointer to
 * gamepad selection a frame later. Hovering a pointer goes back through the mission window to
 * ShowDeployment and HideDeployment, which drive the shared preview tooltip. Closing stops pending
 * coroutines, hides that preview and removes the campaign context layer.
 */
using UnityEngine;
using Mechanicus.Saves;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.ArkMechanicus.UI;
using System.Collections;
using TMPro;
using UnityEngine.UI;
using System.Linq;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.AssetLibrary;
using Mechanicus.Contexts;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using System.Collections.Generic;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechCampaign : UIPanel
    {
        [SerializeField] Character characterScaevola;
        [SerializeField] Character characterVidex;

        public UIArkMechDeploymentPreview deploymentPreview;

        [SerializeField] UIArkMechCampaignSector campaignSectorAgrolekh;
        [SerializeField] UIArkMechCampaignSector campaignSectorEkropis;
        [SerializeField] UIArkMechCampaignSector campaignSectorUbjao;
        [SerializeField] UIArkMechCampaignSector campaignSectorMhelob;
        [SerializeField] UIArkMechCampaignSector campaignSectorNeftusk;
        [SerializeField] UIArkMechCampaignSector campaignSectorSzaregon;

        [SerializeField] UIArkMechAwakeningGauge awakeningGauge;
        [SerializeField] GameObject containerPointers;
        [SerializeField] UIArkMechDeploymentPointer prefabDeploymentPointer;

        [SerializeField] UIStoryMessage storyMessageVidex;
        [SerializeField] UIStoryMessage storyMessageScaevola;

        /// <summary>
        /// Pointer picked during Populate as the first gamepad selection; it stays null when the
        /// save has no deployments, and then Open selects nothing.
        /// </summary>
        UIArkMechDeploymentPointer firstSelectable;

        public override void Open(bool instant = false)
        {
            base.Open(instant);
            // Pushes the campaign context onto the main layer; Close removes the same instance, so
            // these two calls stay paired.
            GameContextSystem.AddLayer(GameContext<GameContextArkCampaign>.Instance, GameContextSystem.INDEX.MAIN);

            StartCoroutine(CrtSelectGamepadObject(firstSelectable));
        }

        public override void Close(bool instant = false)
        {
            // Stops a gamepad selection still waiting for its frame and the message Setup
            // coroutines before the panel closes.
            StopAllCoroutines();

            base.Close(instant);

            var uiWindowMission = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
            uiWindowMission.campaignWindow.HideDeployment();

            GameContextSystem.RemoveLayer(GameContext<GameContextArkCampaign>.Instance);
        }

        public void Populate()
        {
            campaignSectorAgrolekh.Populate(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(Room.TILESET.AGROLEKH));
            campaignSectorEkropis.Populate(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(Room.TILESET.EKROPIS));
            campaignSectorUbjao.Populate(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(Room.TILESET.UBJAO));
            campaignSectorMhelob.Populate(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(Room.TILESET.MHELOB));
            campaignSectorNeftusk.Populate(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(Room.TILESET.NEFTUSK));
            campaignSectorSzaregon.Populate(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(Room.TILESET.SZAREGON));

            awakeningGauge.Initialize();
            awakeningGauge.Show();

            int awakeningAccumulation = 0;

            // Clears pointers left by an earlier Populate; Destroy takes effect at the end of the
            // frame, so destroying while iterating the transform is allowed.
            foreach (Transform child in containerPointers.transform) GameObject.Destroy(child.gameObject);

            // The gauge scale never drops below 100: a saved countdown above 100 widens it, and
            // any value at or below 100 keeps the default.
            var destroyTarget = 100f;
            var calculatedDestroyTarget = SaveManager.Get().dataArk.story.OverallNecronCountdown;
            if(calculatedDestroyTarget > 100)
            {
                destroyTarget = calculatedDestroyTarget;
            }
            
            firstSelectable = null;

            foreach (var deployment in SaveManager.Get().dataArk.deployments)
            {
                var pointer = GameObject.Instantiate<UIArkMechDeploymentPointer>(prefabDeploymentPointer, containerPointers.transform);
                pointer.Populate(deployment);

                awakeningAccumulation += (int)deployment.awakeGauge.GetCurrentAlarmLevel();
                // Each pointer sits at the running total of alarm levels rather than at its own
                // level, so pointers advance left to right; with scale 100, width 500 and levels
                // 20 then 30, they land at x 100 and x 250. The float divisor keeps the division
                // from truncating.
                pointer.GetComponent<RectTransform>().anchoredPosition = new Vector2(awakeningAccumulation / destroyTarget * awakeningGauge.GetWidth(), 0);

                // Unity's object-to-bool check picks the first pointer created, which follows the
                // save's deployment order.
                if (!firstSelectable) firstSelectable = pointer;
            }

            // Removing before adding leaves a single subscription when Populate runs again, so the
            // messages are not set up twice per open.
            OnOpen -= new System.Action<bool>(ShowMessages);
            OnOpen += new System.Action<bool>(ShowMessages);

            OnClose -= new System.Action<bool>(HideMessages);
            OnClose += new System.Action<bool>(HideMessages);

            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_HUB/M_UI_apparition_Titre_de_Mission");
        }

        IEnumerator CrtSelectGamepadObject(UIArkMechDeploymentPointer firstSelectable)
        {
            if (!firstSelectable) yield break;

            // Waits one frame, so the controller selection happens after the pointers created in
            // Populate have had their first frame.
            yield return 0;
            ControllerManager.SetSelectedObject(firstSelectable.btnGamepad, 0);
        }

        void ShowMessages(bool instant)
        {
            // Update message
            StartCoroutine(storyMessageScaevola.Setup(characterScaevola.name, I2.Loc.ScriptLocalization.Update1.Campaign_Scaevola_Message, characterScaevola.portrait, characterScaevola, false, false, false));
            StartCoroutine(storyMessageVidex.Setup(characterVidex.name, I2.Loc.ScriptLocalization.Update1.Camapign_Videx_Message, characterVidex.portrait, characterVidex, false, false, false));
        }

        void HideMessages(bool instant)
        {
            // Update message
            storyMessageScaevola.gameObject.SetActive(false);
            storyMessageVidex.gameObject.SetActive(false);
        }

        #region TOOLTIP
        /// <summary>
        /// Fills the preview with the hovered deployment and opens it at the given screen position;
        /// deployment pointers call this on pointer enter.
        /// </summary>
        public void ShowDeployment(Mechanicus.Data.Missions.Deployment deployment, Vector2 mousePosition)
        {
            deploymentPreview.Populate(deployment, mousePosition);
            deploymentPreview.Open();
        }

        public void HideDeployment()
        {
            deploymentPreview.Close();
        }
        #endregion
    }

    /// <summary>
    /// Shows one sector tile: the serialized mission decides availability, completion and awakening
    /// progress, while the config passed in supplies title, colour, illustration and boss portrait.
    /// </summary>
    public class UIArkMechCampaignSector : MonoBehaviour
    {
        [SerializeField] Mechanicus.Data.Missions.Mission mission;
        [SerializeField] Image sectorImage;
        [SerializeField] Image portraitImage;
        [SerializeField] TextMeshProUGUI sectorName;
        [SerializeField] TextMeshProUGUI sectorDescription;
        [SerializeField] GameObject portraitContainer;
        [SerializeField] GameObject awakeningContainer;
        [SerializeField] Image awakeningGauge;
        [SerializeField] Image deathImage;

        public void Populate(SectorConfig sectorConfig)
        {
            // Unlocked means the config is in the story's unlocked list; available is asked of the
            // tile's own mission, not of the config.
            bool sectorUnlocked = SaveManager.Get().dataArk.story.GetUnlockedSectors().Contains(sectorConfig);
            bool sectorAvailable = SaveManager.Get().dataArk.story.IsMissionAvailable(mission);

            // UPDATE SECTOR TEXT
            sectorName.text = I2LocalizationManager.TranslateAndFormat(sectorConfig.sectorTitle);
            sectorName.color = sectorConfig.sectorColor;
            // Locked sectors hide their title.
            sectorName.gameObject.SetActive(sectorUnlocked);

            // UPDATE SECTOR IMAGE
            sectorImage.sprite = sectorConfig.sectorIllustration;
            // Locked sectors keep their illustration, dimmed by a dark grey tint.
            sectorImage.color = sectorUnlocked ? Color.white : new Color(0.1882353f, 0.1882353f, 0.1882353f, 1f);

            // UPDATE SECTOR PORTRAIT
            portraitContainer.SetActive(sectorUnlocked && sectorAvailable);
            portraitImage.sprite = sectorConfig.sectorBoss.portrait;
            portraitImage.material = sectorConfig.sectorBoss.matPortrait;

            // UPDATE SECTOR DESCRIPTION
            sectorDescription.gameObject.SetActive(sectorUnlocked && !sectorAvailable);
            sectorDescription.text = I2.Loc.ScriptLocalization.Update1.Campaign_AwakeningInProgress;

            awakeningContainer.SetActive(sectorUnlocked && !sectorAvailable);

            awakeningContainer.SetActive(false);
            awakeningGauge.fillAmount = SaveManager.Get().dataArk.story.GetBossAwakeningPercentComplete(mission.tileset) / 10;

            // The death marker follows mission completion alone, whatever the lock state.
            deathImage.gameObject.SetActive(SaveManager.Get().dataArk.story.IsMissionDone(mission));
        }
    }
}
