/*
 * Shows one necron type as a portrait in the mission detail panel, with its unit name on hover.
 * Populate stores the type and its config and resets the tooltip. The pointer handlers show the
 * translated unit name on entry and hide it on exit, but only after Populate has given them data.
 * SetGameContext and RemoveControllerHelperNavigateAction change gamepadButton through its
 * optional components.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using I2.Loc;
using JetBrains.Annotations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Saves;
using Mechanicus.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechMissionDetailNecronItem : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
    {
        public EntityDataBase.TYPE type;

        public Image portrait;

        public RectTransform container;

        [SerializeField]
        private HUDTextInfo hudTextInfo;

        /// <summary>
        /// Set by Populate; while it is null, hovering shows nothing.
        /// </summary>
        private EntityControllableDataBase baseData;

        [SerializeField]
        private UiButton gamepadButton;

        public void Populate([NotNull] EntityControllableDataBase baseData, EntityDataBase.TYPE type)
        {
            this.type = type;
            this.baseData = baseData;
            portrait.sprite = baseData.sprAvatar;
            portrait.material = baseData.matAvatar;
            container.gameObject.SetActive(true);
            // The tooltip is hidden again so a reused item doesn't keep showing text from its
            // previous unit.
            if (hudTextInfo != null)
            {
                hudTextInfo.ForceHide();
            }
        }

        public void SetGameContext(IGameContext context)
        {
            // Does nothing when the button has no constraint component.
            UiButtonConstraintContext component = gamepadButton.GetComponent<UiButtonConstraintContext>();
            if (component != null)
            {
                component.SetGameContext(context);
            }
        }

        public void RemoveControllerHelperNavigateAction()
        {
            UiButtonControllerHelperUpdate component = gamepadButton.GetComponent<UiButtonControllerHelperUpdate>();
            if (component != null)
            {
                UnityEngine.Object.Destroy(component);
            }
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            // The tooltip needs both the data from Populate and a tooltip reference; if either is
            // missing, entry is ignored.
            if (!(baseData == null) && !(hudTextInfo == null))
            {
				hudTextInfo.SetLine1(I2LocalizationManager.TranslateAndFormat(baseData.unitName), Color.white);
                hudTextInfo.ShowLine1();
            }
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            if (!(hudTextInfo == null))
            {
                hudTextInfo.ForceHide();
            }
        }
    }
}
