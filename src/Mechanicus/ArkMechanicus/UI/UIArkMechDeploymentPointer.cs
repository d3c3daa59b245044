/*
 * Marks one saved deployment on the campaign gauge. Hovering enlarges its icon by 10% and shows
 * the deployment preview at the pointer position through the mission window's campaign panel;
 * leaving restores the scale and hides the preview.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mechanicus.Data.Missions;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechDeploymentPointer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] Image iconImage;

        Deployment deployment;
        /// <summary>
        /// Object the campaign panel gives gamepad focus to when this is the first pointer.
        /// </summary>
        public GameObject btnGamepad;

        public void Populate(Deployment deployment)
        {
            this.deployment = deployment;
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            iconImage.transform.localScale = Vector3.one * 1.1f;

            var uiWindowMission = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
            uiWindowMission.campaignWindow.ShowDeployment(deployment, eventData.position);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            iconImage.transform.localScale = Vector3.one;

            var uiWindowMission = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
            uiWindowMission.campaignWindow.HideDeployment();
        }
    }
}
