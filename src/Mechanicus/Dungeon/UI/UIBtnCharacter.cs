/*
 * Portrait button for one playable node. Populate binds the node, creates the life HUD as a child
 * once, and copies the avatar sprite, material and health and armour values. Enable, Disable,
 * Refresh, Select and UnSelect each receive a node and act only when it is the same reference as
 * the bound one, so a caller can send them to every portrait. A click dispatches the bound node
 * through the input events unless Disable was the last of Enable/Disable to run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.UI
{
    public class UIBtnCharacter : MonoBehaviour, IUIElement, IPointerClickHandler
    {
        private INodePlayable nodePlayable = null;
        private INodePlayable target = null;
        public Image portrait;
        public Image imgSelected;
        public bool IsSelected { get; private set; } = false;
        /// <summary>
        /// Set by Disable and cleared by Enable; while true, OnPointerClick returns without
        /// dispatching.
        /// </summary>
        private bool disable = false;

        #region HUD
        private HUDEntityLife hudEntityLife = null;
        #endregion

        #region Api

        #region INodePlayable
        public void Populate(INodePlayable nodePlayable)
        {
            this.nodePlayable = nodePlayable;

            // Initialize must run before RefreshLife, which does nothing while hudEntityLife is
            // null.
            Initialize();

            portrait.sprite = nodePlayable.GetAvatarNormal();
            portrait.material = nodePlayable.GetAvatarMaterial();
            RefreshLife();
        }

        void RefreshLife()
        {
            if (hudEntityLife == null)
            {
                return;
            }

            hudEntityLife.Reveal();

            EntityLife entityLife = null;
            // A node that is not INodeDestroyable has no life data: the HUD is still revealed but
            // keeps whatever values it last had.
            INodeDestroyable nodeDestroyable = nodePlayable as INodeDestroyable;
            if (nodeDestroyable != null)
            {
                entityLife = nodeDestroyable.GetLife();
            }

            if (entityLife == null)
            {
                return;
            }

            // Health is set together with its maximum, while the two armour types get only their
            // current value.
            hudEntityLife.SetHealth(entityLife.Get(EntityLife.TYPE.HEALTH), entityLife.GetMax(EntityLife.TYPE.HEALTH), false);
            hudEntityLife.SetArmorEnergetic(entityLife.Get(EntityLife.TYPE.ARMOR_ENERGETIC));
            hudEntityLife.SetArmorPhysical(entityLife.Get(EntityLife.TYPE.ARMOR_PHYSICAL));
        }

        public void Enable(INodePlayable nodePlayable)
        {
            if (nodePlayable == null) { return; }
            if (nodePlayable != this.nodePlayable) { return; }

            disable = false;
            // Enable restores the material as well as the sprite, while Disable swaps only the
            // sprite.
            portrait.sprite = this.nodePlayable.GetAvatarNormal();
            portrait.material = this.nodePlayable.GetAvatarMaterial();
            
        }

        public void Disable(INodePlayable nodePlayable)
        {
            if (nodePlayable == null) { return; }
            if (nodePlayable != this.nodePlayable) { return; }
            
            disable = true;
            portrait.sprite = this.nodePlayable.GetAvatarDisable();
        }

        public void Refresh(INodePlayable nodePlayable)
        {
            if (nodePlayable == null) { return; }
            if (nodePlayable != this.nodePlayable) { return; }
            
            RefreshLife();
        }

        public void Select(INodePlayable nodePlayable)
        {
            // Unlike Enable, Disable and Refresh, there is no null check here, so passing null
            // matches a button that was never populated.
            if (nodePlayable != this.nodePlayable) { return; }

            IsSelected = true;
            imgSelected.color = Color.white;
        }

        public void UnSelect(INodePlayable nodePlayable)
        {
            if (nodePlayable != this.nodePlayable) { return; }

            IsSelected = false;
            // The unselected state tints the selection image blue rather than hiding it, so the
            // image stays visible in both states.
            imgSelected.color = new Color(0, 0.5f, 1);
        }
        #endregion
        #region IPointerClickHandler
        public void OnPointerClick(PointerEventData eventData)
        {
            if(disable)
            {
                return;
            }
            InputEvents.OnBtnNodePlayableClicked.Dispatch(nodePlayable);
        }
        #endregion
        #region IUIElement
        public void Initialize()
        {
            if (hudEntityLife == null)
            {
                // The null guard makes repeated Populate calls reuse one HUD instead of adding a
                // new child each time; the HUD is placed 2 units below the anchor.
                hudEntityLife = Object.Instantiate(AssetLibrary.Get<UILibrary>().prefabHudEntityLife, transform);
                hudEntityLife.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);
            }
        }

        public void Hide()
        {

        }
        #endregion
        #endregion
    }
}
