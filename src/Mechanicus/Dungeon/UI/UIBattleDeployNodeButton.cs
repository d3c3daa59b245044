/*
 * The three flags are reset and the look is drawn in Populate, and a life bar is created from the
 * UI library if none is assigned. Disable, SetSelected and SetDeployed each change a flag and then
 * redraw through RefreshLook, so the portrait, the selection frame and the deployed marker follow
 * the flags. Clicks and hover read the unit stored by Populate and do nothing before it. Listeners
 * of OnSelected and OnRemoved decide what selecting and removing the unit mean.
 */
using System;
using System.Globalization;
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Portrait of one unit in the deployment list, with its life and cognition cost. A left click
    /// selects the unit and a right click takes it back off the field; a disabled button, for a
    /// dead unit, ignores both.
    /// </summary>
    public class UIBattleDeployNodeButton : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public Image portrait;
        public Image imgSelected;
        public GameObject deployedMarker;
        public TextMeshProUGUI txtCost;
        [SerializeField]
        private HUDEntityLife hudEntityLife;

        public event Action<INodePlayable> OnSelected;
        public event Action<INodePlayable> OnRemoved;

        /// <summary>
        /// Set only by Populate; while it is null, clicks and hover are ignored.
        /// </summary>
        private INodePlayable nodePlayable;

        public bool IsDisabled
        {
            get; private set;
        }

        public bool IsSelected
        {
            get; private set;
        }

        public bool IsDeployed
        {
            get; private set;
        }

        /// <summary>
        /// All three flags are reset, so a reused button keeps no state from the unit it showed
        /// before.
        /// </summary>
        public void Populate(INodePlayable nodePlayable)
        {
            this.nodePlayable = nodePlayable;
            IsDisabled = false;
            IsSelected = false;
            IsDeployed = false;

            portrait.sprite = nodePlayable.GetAvatarNormal();
            portrait.material = nodePlayable.GetAvatarMaterial();

            if (txtCost != null)
            {
                // A cost of 0 hides the text, and a cost of 3 shows "3". The invariant culture
                // keeps the digits the same under any locale.
                int cost = nodePlayable.GetDeploymentCognitionCost();
                txtCost.gameObject.SetActive(cost > 0);
                txtCost.text = cost.ToString(CultureInfo.InvariantCulture);
            }

            // The bar is built on the first Populate, and only when none was serialized. Later
            // calls reuse it. The offset (0, -2) moves it two units below its anchor.
            if (hudEntityLife == null)
            {
                UILibrary library = AssetLibrary.Get<UILibrary>();
                if (library != null && library.prefabHudEntityLife != null)
                {
                    hudEntityLife = Instantiate(library.prefabHudEntityLife, transform);
                    RectTransform rectTransform = hudEntityLife.GetComponent<RectTransform>();
                    if (rectTransform != null)
                    {
                        rectTransform.anchoredPosition = new Vector2(0, -2);
                    }
                }
            }

            RefreshLook();
            RefreshLife();
        }

        /// <summary>
        /// A unit that is not an INodeDestroyable, or has no life, hides the bar. Otherwise the bar
        /// is revealed and given the current health against its maximum, then both armour values.
        /// </summary>
        public void RefreshLife()
        {
            if (hudEntityLife == null)
            {
                return;
            }

            INodeDestroyable nodeDestroyable = nodePlayable as INodeDestroyable;
            EntityLife entityLife = nodeDestroyable != null ? nodeDestroyable.GetLife() : null;
            if (entityLife == null)
            {
                hudEntityLife.gameObject.SetActive(false);
                return;
            }

            hudEntityLife.gameObject.SetActive(true);
            hudEntityLife.Reveal();
            hudEntityLife.SetHealth(entityLife.Get(EntityLife.TYPE.HEALTH), entityLife.GetMax(EntityLife.TYPE.HEALTH), false);
            hudEntityLife.SetArmorEnergetic(entityLife.Get(EntityLife.TYPE.ARMOR_ENERGETIC));
            hudEntityLife.SetArmorPhysical(entityLife.Get(EntityLife.TYPE.ARMOR_PHYSICAL));
        }

        /// <summary>
        /// The selection is cleared too. While disabled, SetSelected(true) cannot select again;
        /// only Populate clears IsDisabled.
        /// </summary>
        public void Disable()
        {
            IsDisabled = true;
            IsSelected = false;
            RefreshLook();
        }

        public void SetSelected(bool selected)
        {
            // A disabled button stays unselected whatever is asked.
            IsSelected = selected && !IsDisabled;
            RefreshLook();
        }

        public void SetDeployed(bool deployed)
        {
            IsDeployed = deployed;
            RefreshLook();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsDisabled || nodePlayable == null)
            {
                return;
            }

            // A right click raises OnRemoved with no sound. Any other button, or a null eventData,
            // counts as a selection.
            if (eventData != null && eventData.button == PointerEventData.InputButton.Right)
            {
                if (OnRemoved != null)
                {
                    OnRemoved(nodePlayable);
                }
                return;
            }

            // The selection sound plays before the listeners run.
            gameObject.SafePlayOneShot(nodePlayable.GetSfxSelection());
            if (OnSelected != null)
            {
                OnSelected(nodePlayable);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (IsDisabled || nodePlayable == null)
            {
                return;
            }

            // The tooltip is searched for among the children, inactive ones included, on each
            // hover.
            HUDTextInfo textInfo = GetComponentInChildren<HUDTextInfo>(true);
            if (textInfo != null)
            {
                textInfo.SetLine1(nodePlayable.GetName(), Color.white);
                textInfo.ShowLine1(-1f);
            }
        }

        /// <summary>
        /// There is no disabled check here, so a tooltip opened before Disable still closes.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            HUDTextInfo textInfo = GetComponentInChildren<HUDTextInfo>(true);
            if (textInfo != null)
            {
                textInfo.ForceHide();
            }
        }

        private void RefreshLook()
        {
            if (nodePlayable != null)
            {
                // A deployed unit shows the disabled avatar even when it is selected. The
                // selection frame still shows, because the frame depends only on IsSelected.
                portrait.sprite = IsDisabled || IsDeployed ? nodePlayable.GetAvatarDisable() : nodePlayable.GetAvatarNormal();
            }

            if (imgSelected != null)
            {
                imgSelected.gameObject.SetActive(IsSelected);
            }

            if (deployedMarker != null)
            {
                deployedMarker.SetActive(IsDeployed);
            }
        }
    }
}
