/*
 * Runs the mission-selection screen of the ark hub. It holds a column of mission-giver buttons, a
 * speech bubble that advertises one giver's first available mission, and a detail window that
 * leads on to a deployment window. Selecting a giver fills and opens the detail window and shows
 * the mission list on the mission sector map. Opening deployment swaps the detail window for the
 * deployment window and its map display, and closing deployment can return to the details.
 * currentMissionGiver and selectedMission carry the player's choice between these steps, and
 * messageCoroutine tracks the bubble so only one plays at a time.
 */
using DG.Tweening;
using Mechanicus.ArkMechanicus;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using System.Collections;
using Mechanicus.Contexts;
using UnityEngine;
using Mechanicus.Config;
using System.Linq;
using System.Collections.Generic;
using Mechanicus.Data.Missions;
using I2.Loc;
using ZenveVik.Utils;
using TMPro;
using Mechanicus.Data.Libraries;
using Mechanicus.UI;
using ZenveVik.GameSystems.Contexts;
using UnityEngine.UI;
using Mechanicus.Data;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;


namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechWindowMission : MonoBehaviour, IArkMechWindow
    {
        /// <summary>
        /// Mission the deployment window opens with. It is set to the giver's first available
        /// mission on selection and then follows the detail window's onMissionChange callback.
        /// </summary>
        private MissionData selectedMission;
        /// <summary>
        /// Giver whose details are open, or null. Selecting the same giver again closes the details
        /// instead of reopening them.
        /// </summary>
        private Character currentMissionGiver;

        /// <summary>
        /// Buttons that have already had a bubble in the current cycle. The list is cleared once
        /// every eligible giver has had a turn.
        /// </summary>
        private List<UIArkMechMissionGiverButton> characterMessages = new List<UIArkMechMissionGiverButton>();

        public UIArkMechMissionDetail missionWindow;
        public UIArkMechCampaign campaignWindow;
        public UIArkMechWindowDeployment deploymentWindow;

        [SerializeField]
        private RectTransform uiCharacterMessage;

        [SerializeField]
        private TextMeshProUGUI uiCharacterText;

        [SerializeField]
        private GameObject arvusLighterContainer;

        [SerializeField]
        private UIArkMechBackButton btnBackMission;

        [SerializeField]
        private UIArkMechBackButton btnBackDeployment;

        [SerializeField]
        private List<UIArkMechMissionGiverButton> missionGiverButtons = null;

        [SerializeField]
        private UIArkMechMissionGiverButton faustinius;

        [SerializeField]
        private UIArkMechMissionGiverButton xerxetes;

        /// <summary>
        /// Handle of the running bubble coroutine, or null when no bubble is playing.
        /// </summary>
        private Coroutine messageCoroutine = null;


        void IArkMechWindow.Init()
        {
            // The xerxetes button is destroyed and removed from the list unless the platform has
            // the DLC and the save enables it. Removing it keeps later loops from touching a
            // destroyed button.
            if (!ZenveVik.Platform.Platform.Get().HasDlc(DlcConfig.DLC_HERETECK) || !SaveManager.Get().dataArk.Settings.HeretekDlc)
            {
                if (xerxetes != null)
                {
                    Destroy(xerxetes.gameObject);
                    missionGiverButtons.Remove(xerxetes);
                }
            }
            SaveManager.Get().dataArk.story.UpdateMissionsState(false);
            Hide();
        }

        bool IArkMechWindow.IsEnable()
        {
            return GetGameObject().activeInHierarchy;
        }

        void IArkMechWindow.BeforeOpen()
        {
        }

        void IArkMechWindow.Select()
        {
            // Clearing the giver first lets ResetPortraits and the next selection start from a
            // neutral state.
            this.currentMissionGiver = null;
            ResetPortraits();
            uiCharacterMessage.gameObject.SetActive(false);
            // Starts the bubble sequence. It exits at once if a bubble is still playing.
            StartCoroutine(PlayNextCharacterMessage());
            GameContextSystem.SetFirstLayerContext(GameContext<GameContextArkMission>.Instance, GameContextSystem.INDEX.MAIN);

            // Gamepad selection moves to the faustinius button only when the mission context check
            // passes after the context is set.
            if (GameContextSystem.HasContext(GameContext<GameContextArkMission>.Instance, -1))
            {
                ControllerManager.SetSelectedObject(faustinius.gamepadButtonToSelect);
            }
        }

        void IArkMechWindow.Leave()
        {
            // Resets the contexts, then Hide closes every sub-window and back button.
            GameContextSystem.ResetContexts();
            Hide();
        }

        //--- Method ---
        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public IArkMechSector GetSector()
        {
            return ArkMechanicusManager.GetSector<ArkMechSectorMission>();
        }

        private IEnumerator PlayNextCharacterMessage()
        {
            // messageCoroutine is cleared when a bubble ends or is stopped, so this returns early
            // only while a bubble is still playing.
            if (messageCoroutine != null)
            {
                yield break;
            }

            // Waits one second before choosing a giver to speak.
            yield return new WaitForSeconds(1.0f);

            // Collects buttons whose giver has at least one available mission. Buttons without a
            // giver are skipped.
            List<UIArkMechMissionGiverButton> characters = new List<UIArkMechMissionGiverButton>();
            for (int i = 0; i < missionGiverButtons.Count; i++)
            {
                Character character = missionGiverButtons[i].missionGiver;
                if (character == null)
                {
                    continue;
                }

                List<MissionData> missions = SaveManager.Get().dataArk.story.GetAvailableMissionsForCharacter(character);
                if (missions.Count > 0)
                {
                    characters.Add(missionGiverButtons[i]);
                }
            }

            // Equal counts mean every eligible giver has already spoken, so the cycle restarts.
            // With three eligible givers and three already played, the list empties and any of
            // them can be picked again.
            if (characterMessages.Count == characters.Count)
            {
                characterMessages.Clear();
            }

            // Shuffling makes the next speaker random among those not yet played.
            characters.Shuffle();

            // At most one bubble starts: the first shuffled button that has not played and is
            // active itself. If none qualifies, nothing plays.
            foreach (UIArkMechMissionGiverButton character in characters)
            {
                if (characterMessages.Contains(character))
                {
                    continue;
                }

                if (!character.gameObject.activeSelf)
                {
                    continue;
                }

                List<MissionData> missions = SaveManager.Get().dataArk.story.GetAvailableMissionsForCharacter(character.missionGiver);
                // Uses the intro message of the giver's first available mission. The list was
                // non-empty when the giver was collected.
                string message = I2LocalizationManager.TranslateAndFormat(missions[0].mission.introMessage);
                messageCoroutine = StartCoroutine(PlayCharacterMessage(character, message));
                break;
            }
        }

        public void StopMessage()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            // Clearing the handle lets a later PlayNextCharacterMessage start a new bubble.
            if (messageCoroutine != null)
            {
                StopCoroutine(messageCoroutine);
                messageCoroutine = null;
            }

            // Kills any scale tween still running on the bubble before hiding it.
            uiCharacterMessage.DOKill();
            uiCharacterMessage.gameObject.SetActive(false);
        }

        private IEnumerator PlayCharacterMessage(UIArkMechMissionGiverButton arkMechMissionGiverButton, string dialog)
        {
            yield return null;

            uiCharacterMessage.gameObject.SetActive(true);
            // The bubble sits at x 135 and at the speaking button's vertical anchored position, so
            // it lines up with that giver.
            uiCharacterMessage.anchoredPosition = new Vector2(135, arkMechMissionGiverButton.GetComponent<RectTransform>().anchoredPosition.y);

            // Scaling from zero to 1 over 0.25 s pops the bubble open.
            uiCharacterMessage.transform.localScale = Vector3.zero;
            uiCharacterMessage.DOScale(1.0f, 0.25f).SetEase(Ease.OutExpo);

            uiCharacterText.text = string.Empty;

            yield return new WaitForSeconds(0.5f);

            UIArkMechProgressiveTextMeshPro characterText = uiCharacterText.GetComponent<UIArkMechProgressiveTextMeshPro>();
            characterText.Launch(dialog);

            // The giver counts as played once its text starts, not when the bubble closes.
            characterMessages.Add(arkMechMissionGiverButton);

            // The bubble stays about 5 s after the text starts, then shrinks for 0.25 s and is
            // hidden after 0.5 s.
            yield return new WaitForSeconds(5.0f);

            uiCharacterMessage.DOScale(0.0f, 0.25f).SetEase(Ease.OutExpo);

            yield return new WaitForSeconds(0.5f);

            uiCharacterMessage.gameObject.SetActive(false);
            // Clearing the handle here lets the next PlayNextCharacterMessage run instead of
            // exiting early.
            messageCoroutine = null;
        }

        public void Hide()
        {
            campaignWindow.Close();
            campaignWindow.deploymentPreview.Close();
            missionWindow.Close();
            deploymentWindow.Close();
            arvusLighterContainer.SetActive(false);
            btnBackMission.gameObject.SetActive(false);
            btnBackDeployment.gameObject.SetActive(false);
        }

        public void OpenCampaign()
        {
            // false keeps CloseDeploymentWindow from reopening the details before the campaign
            // opens.
            this.CloseMissionDetails();
            this.CloseDeploymentWindow(false);

            campaignWindow.Populate();
            campaignWindow.Open();
        }

        public void SelectMissionGiver(Character giver)
        {
            // Stops any running bubble and clears its handle.
            this.StopAllCoroutines();
            messageCoroutine = null;
            this.uiCharacterMessage.gameObject.SetActive(false);

            // Portraits are reset and deployment closed before the availability check, so pressing
            // a giver with no missions still clears the previous view.
            ResetPortraits();
            CloseDeploymentWindow(false);

            var missions = SaveManager.Get().dataArk.story.GetAvailableMissionsForCharacter(giver);
            // A giver with no missions leaves currentMissionGiver and selectedMission unchanged.
            if (missions.Count <= 0)
            {
                return;
            }

            ArkMechSectorMission missionSector = GetSector() as ArkMechSectorMission;

            // Pressing the current giver again toggles the panel closed. CloseMissionDetails also
            // sets currentMissionGiver to null, so the next press opens it again.
            if (currentMissionGiver == giver)
            {
                CloseMissionDetails();
                CloseDeploymentWindow(false);

                if (missionSector != null)
                {
                    missionSector.HideMissionDeployment(true);
                    missionSector.HideMissionList();
                }

                return;
            }

            selectedMission = missions.First();
            currentMissionGiver = giver;

            foreach (var missionGiverButton in missionGiverButtons)
            {
                // Focuses the selected giver's button and blurs every other button.
                if (missionGiverButton.missionGiver == currentMissionGiver)
                {
                    missionGiverButton.Focus();
                }
                else
                {
                    missionGiverButton.Blur();
                }
            }

            this.missionWindow.Populate(selectedMission, giver, missions, true);
            // Keeps selectedMission in step with the detail window, so deployment opens the
            // mission last picked there.
            missionWindow.onMissionChange = (m) => selectedMission = m;
            missionWindow.Open();

            btnBackMission.gameObject.SetActive(true);

            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/M_UI_validation_Choix_Mission");
            // Plays the giver's own sound after the shared selection sound.
            FmodExtensions.SafePlayOneShot(gameObject, giver.sfxMissionOpened);

            if (missionSector != null)
            {
                missionSector.DisplayMissionList(missionWindow.currentMissionData);
                missionSector.HideMissionDeployment(false);
            }
        }

        public void CloseMissionDetails()
        {
            this.missionWindow.Close();
            this.btnBackMission.gameObject.SetActive(false);
            this.currentMissionGiver = null;
            ResetPortraits();

            ArkMechSectorMission arkMissionMap = GetSector() as ArkMechSectorMission;
            // The map list is hidden only when the detail window has current mission data.
            if (arkMissionMap != null && this.missionWindow.currentMissionData != null)
            {
                arkMissionMap.HideMissionList();
            }
        }

        public void OpenDeploymentWindow()
        {
            missionWindow.Close();
            // selectedMission comes from SelectMissionGiver or onMissionChange, so a giver should
            // have been selected before this runs.
            deploymentWindow.Populate(this.selectedMission);
            deploymentWindow.Open();
            arvusLighterContainer.SetActive(true);
            btnBackDeployment.gameObject.SetActive(true);

            foreach (var missionGiverButton in missionGiverButtons)
            {
                if (missionGiverButton.missionGiver == currentMissionGiver)
                {
                    // The current giver's button gets Select rather than Focus, and the others are
                    // blurred.
                    missionGiverButton.Select();
                }
                else
                {
                    missionGiverButton.Blur();
                }
            }

            ArkMechSectorMission missionSector = GetSector() as ArkMechSectorMission;
            if (missionSector != null)
            {
                missionSector.HideMissionList();
                if (missionWindow.currentMissionData != null)
                {
                    missionSector.DisplayMissionDeployment(missionWindow.currentMissionData);
                }
            }

            // Offers the deployment tutorial, passing the save's tutoHubDeployment entry along
            // with the messages.
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().TutoHubDeployment.messages, SaveManager.Get().dataArk.story.tutoHubDeployment);
        }

        /// <summary>
        /// openDetail defaults to true, which returns to the detail window and its map list.
        /// OpenCampaign and SelectMissionGiver pass false to skip reopening it.
        /// </summary>
        public void CloseDeploymentWindow(bool openDetail = true)
        {
            // With no current giver, every button is blurred here.
            foreach (var missionGiverButton in missionGiverButtons)
            {
                if (missionGiverButton.missionGiver == currentMissionGiver)
                {
                    missionGiverButton.Focus();
                }
                else
                {
                    missionGiverButton.Blur();
                }
            }

            this.deploymentWindow.Close();
            this.arvusLighterContainer.SetActive(false);
            this.btnBackDeployment.gameObject.SetActive(false);

            if (openDetail)
            {
                this.missionWindow.Open();

                ArkMechSectorMission arkMissionMap = GetSector() as ArkMechSectorMission;
                if (arkMissionMap != null && this.missionWindow.currentMissionData != null)
                {
                    arkMissionMap.DisplayMissionList(missionWindow.currentMissionData);
                    arkMissionMap.HideMissionDeployment(false);
                }
            }
        }

        /// <summary>
        /// Focusing every button is the neutral state with no giver singled out.
        /// </summary>
        private void ResetPortraits()
        {
            foreach (var missionGiverButton in missionGiverButtons)
            {
                missionGiverButton.Focus();
            }
        }

        public void SetupMissionButtons()
        {
            // The faustinius button is reactivated on each setup call.
            this.faustinius.gameObject.SetActive(true);

            for (int i = 0; i < missionGiverButtons.Count; i++)
            {
                Character character = missionGiverButtons[i].missionGiver;
                if (character == null)
                {
                    continue;
                }

                List<MissionData> missions = SaveManager.Get().dataArk.story.GetAvailableMissionsForCharacter(character);
                // Clearing handlers first keeps repeated setup calls from stacking
                // SelectMissionGiver callbacks.
                missionGiverButtons[i].CleanOnPressed();
                // character is a new local in each iteration, so each lambda captures its own
                // giver.
                missionGiverButtons[i].OnPressed += () => SelectMissionGiver(character);

                // Givers with no available missions get a disabled button and no new-mission
                // popup.
                if (missions.Count == 0)
                {
                    missionGiverButtons[i].CloseNewMissionPopup();
                    missionGiverButtons[i].Disable();
                }
                else
                {
                    missionGiverButtons[i].OpenNewMissionPopup();
                    missionGiverButtons[i].Enable();
                }
            }
        }
    }
}
