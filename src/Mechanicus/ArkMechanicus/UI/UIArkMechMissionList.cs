/*
 * Lists the starting missions as buttons that slide in, followed by a scan button, and keeps at
 * most one mission button selected. Populate rebuilds the buttons from the mission config. Clicks
 * come in through the static button event, which is subscribed only while this object is enabled.
 * Each entry goes one slot lower and one step further right than the one above it.
 */
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechMissionList : MonoBehaviour
    {
        public UIArkMechMissionButton prMissionButton;

        public GameObject prScanButton;

        public Transform container;

        private void OnEnable()
        {
            // The event is static, so unsubscribing in OnDisable stops it from calling a disabled
            // or destroyed list.
            UIArkMechMissionButton.OnArkMechMissionButtonClick += OnArkMechMissionButtonClick;
        }

        private void OnDisable()
        {
            UIArkMechMissionButton.OnArkMechMissionButtonClick -= OnArkMechMissionButtonClick;
        }

        public void Populate()
        {
			GetComponent<UIArkMechPart> ().Display ();
			// Passing true also finds mission buttons on inactive children, so hidden buttons are
			// removed too.
			foreach (UIArkMechMissionButton componentsInChild in container.GetComponentsInChildren<UIArkMechMissionButton>(true))
            {
                UnityEngine.Object.Destroy(componentsInChild.gameObject);
            }
            // Index of the next slot. It counts only the buttons made, so skipped missions leave
            // no gaps.
            int num = 0;
            foreach (Mechanicus.Data.Missions.Mission allAvailableMission in GameConfig.GetMissionConfig().GetAllAvailableMissions())
            {
                // Only missions that need no earlier mission get a button.
                if (allAvailableMission.requiredMissions.Count == 0)
                {
                    UIArkMechMissionButton uIArkMechMissionButton = UnityEngine.Object.Instantiate(prMissionButton, container);
                    uIArkMechMissionButton.transform.localPosition = Vector3.zero;
                    uIArkMechMissionButton.transform.localScale = Vector3.one;
                    uIArkMechMissionButton.transform.localEulerAngles = Vector3.zero;
                    RectTransform component = uIArkMechMissionButton.GetComponent<RectTransform>();
                    component.anchoredPosition = Vector2.zero;
                    uIArkMechMissionButton.SetMission(allAvailableMission);
                    // Each button starts at x -400 and slides to x -40 times its index.
                    // SetSpeedBased makes 1000 a speed in units per second, not a duration. For
                    // example, the third button starts at (-400, -120) and slides to x -80.
                    component.anchoredPosition = new Vector2(-400f, -60f * (float)num);
                    component.DOAnchorPosX(-40f * (float)num, 1000f, false).SetSpeedBased().SetEase(Ease.OutSine);
                    num++;
                }
            }
            GameObject gameObject = UnityEngine.Object.Instantiate(prScanButton, container);
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localEulerAngles = Vector3.zero;
            RectTransform component2 = gameObject.GetComponent<RectTransform>();
            component2.anchoredPosition = Vector2.zero;
            // The scan button takes the slot after the last mission button and slides in the same
            // way.
            component2.anchoredPosition = new Vector2(-400f, -60f * (float)num);
            component2.DOAnchorPosX(-40f * (float)num, 1000f, false).SetSpeedBased().SetEase(Ease.OutSine);
        }

        private void OnArkMechMissionButtonClick(UIArkMechMissionButton missionButton)
        {
            // Every button is unselected, and then only the clicked one is selected again.
            foreach (UIArkMechMissionButton componentsInChild in container.GetComponentsInChildren<UIArkMechMissionButton>(true))
            {
                componentsInChild.UnSelect();
                if (componentsInChild == missionButton)
                {
                    componentsInChild.Select();
                }
            }
        }
    }
}
