/*
 * The slot is one equipment socket on the techpriest customization window. While a UIEquipment is
 * dragged, it listens to that type's static drag events and shows a rollover: cyan or red says
 * whether the item can plug here, and the rollover grows more opaque as the item comes closer. On
 * drop it passes the item to the window's PlugItemToTechpriest. Equip reparents the item under
 * itemContainer, marks it PLUGGED and runs EquipSequence, which opens the four lockers, flashes
 * the plug effect and then closes them in the grey locked look. The state methods all check
 * uiEquipment first, so that field decides which locker look may be shown. Start needs the
 * customization window to exist, because the unplug tooltip is taken from it.
 */
namespace Mechanicus.ArkMechanicus.UI
{
    using System;
    using System.Collections;
    using DG.Tweening;
    using FMODUnity;
    using I2.Loc;
    using JetBrains.Annotations;
    using Mechanicus.ArkMechanicus.Entities;
    using Mechanicus.Data.Customizations;
    using Mechanicus.Dungeon.Data.Equipments;
    using Mechanicus.Dungeon.HUD;
    using Mechanicus.Saves;
    using Sirenix.OdinInspector;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class UIArkMechCustomizationSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDropHandler, IPointerClickHandler
    {
        /// <summary>
        /// The slot kind this socket accepts. OnBeganDrag ignores any item whose IsForSlot rejects
        /// it, so every slot receives every drag but only matching slots react.
        /// </summary>
        public SLOT slot;

        /// <summary>
        /// Set when a drag of a matching item begins and cleared by any drag end. It gates the
        /// distance fade, the augment preview on pointer enter and the drop.
        /// </summary>
        private bool isListeningToItem;

        public Image imgBg;

        public Image imgBgLocked;

        public Image imgPart;

        public Transform itemContainer;

        public Image imgRollover;

        /// <summary>
        /// Copied into imgPart in Start.
        /// </summary>
        public Sprite sprPartRef;

        /// <summary>
        /// The four locker images (top, right, bottom, left). MoveLockers slides them, and the
        /// state methods tint them white or grey.
        /// </summary>
        public Image imgTop;

        public Image imgRight;

        public Image imgBottom;

        public Image imgLeft;

        private UIEquipment uiEquipment;

        public Image imgLine;

        public GameObject fxPlug;

        /// <summary>
        /// This tooltip belongs to the customization window, not to this slot, so every slot hides
        /// it on pointer exit.
        /// </summary>
        private HUDTextInfo hudTextInfoUnplug;

        /// <summary>
        /// The duration in seconds of the equip scale tween and the locked-state tweens. At 60 fps,
        /// 0.032 s is about two frames, so these changes look almost instant.
        /// </summary>
        private float tweenSpeed = 0.032f;

        /// <summary>
        /// Played on every equip that is not an init; equipWeaponEvent or equipObjectEvent is
        /// layered on top of it.
        /// </summary>
        [SerializeField, DrawWithUnity, EventRef]
        private string equipEvent;

        [SerializeField, DrawWithUnity, EventRef]
        private string equipWeaponEvent;

        [SerializeField, DrawWithUnity, EventRef]
        private string equipObjectEvent;

        /// <summary>
        /// Played by SetStateAvailable only when it is not forced.
        /// </summary>
        [SerializeField, DrawWithUnity, EventRef]
        private string openEvent;

        /// <summary>
        /// The result of the window's CanPlug check, taken when a matching drag begins. It is
        /// reused on pointer enter and for the augment plot colour until the next matching drag.
        /// </summary>
        private bool canPlug;

        /// <summary>
        /// One copy is made for each plug-cost point in ShowAugments; its first child must carry an
        /// Image.
        /// </summary>
        public GameObject prefabCustomizationPlot;

        public Transform containerAugments;

        /// <summary>
        /// A sorting Canvas added to itemContainer's parent for the length of EquipSequence and
        /// destroyed at its end. Unity's null check makes it null again after that.
        /// </summary>
        private Canvas itemContainerCanvas;

        public UIEquipment UiEquipment => this.uiEquipment;

        /// <summary>
        /// SetStateDefault does nothing when uiEquipment is already set, so a slot that Init
        /// equipped before Start keeps its locked look.
        /// </summary>
        private void Start()
        {
            this.SetStateDefault(false);
            this.fxPlug.SetActive(false);
            this.imgRollover.gameObject.SetActive(false);
            this.imgPart.sprite = this.sprPartRef;
            this.hudTextInfoUnplug = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>().hudTextInfoTechpriestCustomization;
            this.hudTextInfoUnplug.Initialize();
        }

        /// <summary>
        /// The drag events are static, so subscribing here and unsubscribing in OnDisable stops
        /// disabled slots from reacting. Removing with a new delegate works because delegates to
        /// the same method and target compare equal.
        /// </summary>
        private void OnEnable()
        {
            UIEquipment.OnBeganDrag += new Action<UIEquipment>(this.OnBeganDrag);
            UIEquipment.OnDrag += new Action<UIEquipment>(this.OnUIEquipmentDrag);
            UIEquipment.OnEndDrag += new Action<UIEquipment>(this.OnUIEquipmentEndDrag);
        }

        private void OnDisable()
        {
            UIEquipment.OnBeganDrag -= new Action<UIEquipment>(this.OnBeganDrag);
            UIEquipment.OnDrag -= new Action<UIEquipment>(this.OnUIEquipmentDrag);
            UIEquipment.OnEndDrag -= new Action<UIEquipment>(this.OnUIEquipmentEndDrag);
        }

        /// <summary>
        /// Rebuilds the slot from saved data: null shows the empty look, and otherwise a fresh
        /// UIEquipment is created and equipped with init set, so no equip sounds play.
        /// </summary>
        public void Init([CanBeNull] IEquipment customizationEquipment)
        {
            this.uiEquipment = null;
            this.HideAugments();
            // Object.Destroy only takes effect at the end of the frame, so the children stay in
            // place while this loop walks them.
            foreach (Transform transform in this.itemContainer) {
                UnityEngine.Object.Destroy((UnityEngine.Object)transform.gameObject);
            }
            if (customizationEquipment == null) {
                this.UnEquip();
            }
            else {
                // The item is created under the slot itself; Equip then moves it under
                // itemContainer.
                UIEquipment uiEquipment = UIEquipment.Create(this.transform, customizationEquipment, this, (BlueprintData)null);
                this.Equip(uiEquipment, false, true);
            }
        }

        public void Equip(UIEquipment uiEquipment, bool shake = false, bool init = false)
        {
            if (!init) {
                this.gameObject.SafePlayOneShot(this.equipEvent);
                EquipmentBehaviourModelCustomizeTechpriest customizeTechpriest = uiEquipment.iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
                // Stops the sound that started with the drag, if any, before the equip sounds
                // play.
                if (uiEquipment.instanceBeginDragWeaponEvent != null)
                    uiEquipment.instanceBeginDragWeaponEvent.Stop(2f);
                // Items that can go in the right-weapon or hands slot get the weapon sound, and
                // other items get the object sound. An item without the customize behaviour gets
                // only equipEvent.
                if (customizeTechpriest != null) {
                    if (customizeTechpriest.GetAvailableSlots().Contains(SLOT.WEAPON_RIGHT) || customizeTechpriest.GetAvailableSlots().Contains(SLOT.HANDS))
                        this.gameObject.SafePlayOneShot(this.equipWeaponEvent);
                    else
                        this.gameObject.SafePlayOneShot(this.equipObjectEvent);
                }
            }
            // The slot and the item point at each other; UnEquip clears only the slot's side.
            this.uiEquipment = uiEquipment;
            this.uiEquipment.arkMechCustomizationSlot = this;
            this.uiEquipment.state = UIEquipment.STATE.PLUGGED;
            // Passing false to SetParent, then zeroing the local position and setting the scale to
            // one, snaps the item to the centre of the container whatever its drag position was.
            this.uiEquipment.transform.SetParent(this.itemContainer, false);
            this.uiEquipment.transform.localPosition = Vector3.zero;
            this.uiEquipment.transform.localScale = Vector3.one;
            // Stops any tween still running on the item's container before the reset, so it cannot
            // fight the new scale tween to DefaultScale.
            this.uiEquipment.container.transform.DOKill(false);
            this.uiEquipment.container.transform.localScale = Vector3.one;
            this.uiEquipment.container.transform.localPosition = Vector3.zero;
            this.uiEquipment.container.transform.DOScale(uiEquipment.DefaultScale, this.tweenSpeed).SetEase(Ease.InQuad);
            if (shake) {
                UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
                UIArkMechanicus.uiCamera.Shake(window);
            }
            // ShowAugments is called with evaluate false, so the plots of an equipped item are
            // always cyan.
            this.StartCoroutine(this.EquipSequence());
            this.ShowAugments(uiEquipment, false);
        }

        /// <summary>
        /// The timeline runs as follows: line made opaque and lockers opened at once, plug effect
        /// on the next frame, locked look after 0.25 s, and the sorting canvas removed 2 s after
        /// that. It runs on this slot, so the waits stop if the slot is disabled.
        /// </summary>
        private IEnumerator EquipSequence()
        {
            this.imgLine.color = new Color(this.imgLine.color.r, this.imgLine.color.g, this.imgLine.color.b, 1f);
            this.fxPlug.SetActive(false);
            // A canvas is only added when none exists, so a second equip within 2.25 s reuses it.
            // A GraphicRaycaster is added with it so the item under the override-sorting canvas
            // still gets pointer events.
            if ((UnityEngine.Object)this.itemContainerCanvas == (UnityEngine.Object)null) {
                this.itemContainerCanvas = this.itemContainer.parent.gameObject.AddComponent<Canvas>();
                this.itemContainerCanvas.overrideSorting = true;
                this.itemContainerCanvas.sortingLayerName = "UI";
                this.itemContainerCanvas.sortingOrder = 2;
                this.itemContainer.parent.gameObject.AddComponent<GraphicRaycaster>();
            }
            // Forced, so the open sound is skipped and the guard against an equipped item, which
            // would always trip here, is bypassed.
            this.SetStateAvailable(true, true);
            // Waiting one frame lets the lockers start opening before the plug effect appears.
            yield return (object)0;
            this.fxPlug.SetActive(true);
            yield return (object)new WaitForSeconds(0.25f);
            this.SetStateLocked();
            yield return (object)new WaitForSeconds(2f);
            // An overlapping sequence may already have destroyed the canvas. The raycaster is
            // destroyed first because it belongs to the canvas object.
            if ((UnityEngine.Object)this.itemContainerCanvas != (UnityEngine.Object)null) {
                UnityEngine.Object.Destroy((UnityEngine.Object)this.itemContainerCanvas.GetComponent<GraphicRaycaster>());
                UnityEngine.Object.Destroy((UnityEngine.Object)this.itemContainerCanvas);
            }
        }

        /// <summary>
        /// Only the reference is dropped; the UIEquipment object is not touched here. The line is
        /// dimmed to alpha 0.125 and the lockers close with animation.
        /// </summary>
        public void UnEquip()
        {
            this.uiEquipment = (UIEquipment)null;
            this.HideAugments();
            this.fxPlug.SetActive(false);
            this.imgLine.color = new Color(this.imgLine.color.r, this.imgLine.color.g, this.imgLine.color.b, 0.125f);
            this.SetStateDefault();
        }

        /// <summary>
        /// Sets each locker at the given distance along its own axis. With -10, top goes to (0,10),
        /// right to (10,0), bottom to (0,-10) and left to (-10,0), which spreads them open; 0
        /// brings all of them back to the centre.
        /// </summary>
        private void MoveLockers(float destination = 0.0f, bool animate = true, float speed = 0.1f)
        {
            Vector2 vector2_1 = new Vector2(0.0f, -destination);
            Vector2 vector2_2 = new Vector2(-destination, 0.0f);
            Vector2 vector2_3 = new Vector2(0.0f, destination);
            Vector2 vector2_4 = new Vector2(destination, 0.0f);
            // Earlier locker tweens are killed first, so a late move cannot overwrite this one.
            this.imgTop.rectTransform.DOKill(false);
            this.imgRight.rectTransform.DOKill(false);
            this.imgBottom.rectTransform.DOKill(false);
            this.imgLeft.rectTransform.DOKill(false);
            if (animate) {
                this.imgTop.rectTransform.DOLocalMove(vector2_1, speed, false).SetEase(Ease.InQuad);
                this.imgRight.rectTransform.DOLocalMove(vector2_2, speed, false).SetEase(Ease.InQuad);
                this.imgBottom.rectTransform.DOLocalMove(vector2_3, speed, false).SetEase(Ease.InQuad);
                this.imgLeft.rectTransform.DOLocalMove(vector2_4, speed, false).SetEase(Ease.InQuad);
            }
            else {
                this.imgTop.rectTransform.anchoredPosition = vector2_1;
                this.imgRight.rectTransform.anchoredPosition = vector2_2;
                this.imgBottom.rectTransform.anchoredPosition = vector2_3;
                this.imgLeft.rectTransform.anchoredPosition = vector2_4;
            }
        }

        /// <summary>
        /// Has no effect while an item is equipped, so drag ends and pointer exits leave equipped
        /// slots locked. Otherwise it gives closed white lockers and the normal background.
        /// </summary>
        private void SetStateDefault(bool animate = true)
        {
            if (this.uiEquipment != (UnityEngine.Object)null)
                return;
            this.MoveLockers(0f, animate, .1f);
            Color white = Color.white;
            this.imgTop.color = white;
            this.imgRight.color = white;
            this.imgBottom.color = white;
            this.imgLeft.color = white;
            this.imgBg.gameObject.SetActive(true);
            this.imgBgLocked.gameObject.SetActive(false);
        }

        /// <summary>
        /// Needs an equipped item. The lockers close using the default destination 0 and tint to 50
        /// % grey, and the locked background replaces the normal one.
        /// </summary>
        private void SetStateLocked(bool animate = true)
        {
            if (this.uiEquipment == (UnityEngine.Object)null)
                return;
            this.MoveLockers(animate: animate, speed: this.tweenSpeed);
            Color color = new Color(.5f, .5f, .5f, 1f);
            this.imgTop.DOColor(color, this.tweenSpeed).SetEase(Ease.InQuad);
            this.imgRight.DOColor(color, this.tweenSpeed).SetEase(Ease.InQuad);
            this.imgBottom.DOColor(color, this.tweenSpeed).SetEase(Ease.InQuad);
            this.imgLeft.DOColor(color, this.tweenSpeed).SetEase(Ease.InQuad);
            this.imgBg.gameObject.SetActive(false);
            this.imgBgLocked.gameObject.SetActive(true);
        }

        /// <summary>
        /// Opens the lockers by 10 units. When not forced, the open sound plays even on an equipped
        /// slot, but the lockers then stay where they are.
        /// </summary>
        private void SetStateAvailable(bool animate = true, bool force = false)
        {
            if (!force) {
                this.gameObject.SafePlayOneShot(this.openEvent);
                if (this.uiEquipment != (UnityEngine.Object)null)
                    return;
            }
            this.MoveLockers(-10f, animate, .1f);
        }

        /// <summary>
        /// Draws one plot for each point of plug cost and expects the item to have the customize
        /// behaviour. A cost of 0 returns without changing the container. With evaluate false the
        /// plots are always cyan; with true they follow canPlug, so a cost of 3 with canPlug false
        /// gives 3 red plots.
        /// </summary>
        private void ShowAugments(UIEquipment uiEquipment, bool evaluate)
        {
            int slots = uiEquipment.iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>().GetPlugCost();
            if (slots == 0)
                return;
            this.containerAugments.gameObject.SetActive(true);
            foreach (Transform transform in this.containerAugments) {
                UnityEngine.Object.Destroy((UnityEngine.Object)transform.gameObject);
            }
            for (int index = 0; index < slots; ++index) {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabCustomizationPlot, this.containerAugments);
                gameObject.transform.GetChild(0).GetComponent<Image>().color = !evaluate || this.canPlug ? Color.cyan : Color.red;
            }
        }

        private void HideAugments() => this.containerAugments.gameObject.SetActive(false);

        /// <summary>
        /// Fires for every slot on any drag. Only matching slots start listening and show a red
        /// rollover for an item that cannot plug or a cyan one for an item that can; the alpha is
        /// kept for the distance fade.
        /// </summary>
        private void OnBeganDrag(UIEquipment uiEquipment)
        {
            if (UIArkMechanicus.IsLocked)
                return;
            if (!uiEquipment.IsForSlot(this.slot))
                return;
            this.isListeningToItem = true;
            this.imgRollover.gameObject.SetActive(true);
            UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            this.canPlug = window.CanPlug(uiEquipment, this, true);
            if (!this.canPlug)
                this.imgRollover.color = new Color(1f, 0f, 0f, this.imgRollover.color.a);
            else
                this.imgRollover.color = new Color(0f, 1f, 1f, this.imgRollover.color.a);
        }

        /// <summary>
        /// The alpha depends on the world-space distance. On top of the slot it is 0.9, at 10 units
        /// a = 0.5 gives 0.5, and at 20 units or more it stays at 0.1.
        /// </summary>
        private void OnUIEquipmentDrag(UIEquipment equipment)
        {
            if (UIArkMechanicus.IsLocked)
                return;
            if (!this.isListeningToItem)
                return;
            Vector2 from;
            Vector3 position1 = this.transform.position;
            from = new Vector2(position1.x, position1.y);
            Vector2 to;
            Vector3 position2 = equipment.transform.position;
            to = new Vector2(position2.x, position2.y);
            float a = Mathf.Clamp01(Vector2.Distance(from, to) / 20f);
            this.imgRollover.color = new Color(this.imgRollover.color.r, this.imgRollover.color.g, this.imgRollover.color.b, Mathf.Lerp(0.9f, 0.1f, a));
        }

        /// <summary>
        /// Runs for every slot and ignores IsLocked, so listening and the rollover reset on each
        /// drag end wherever the drop landed.
        /// </summary>
        private void OnUIEquipmentEndDrag(UIEquipment equipment)
        {
            this.isListeningToItem = false;
            this.imgRollover.gameObject.SetActive(false);
            this.SetStateDefault();
        }

        /// <summary>
        /// Without a drag, a faint cyan rollover shows; Lerp(0.9, 0.1, 1) gives alpha 0.1. An
        /// equipped slot with plug cost above 0 shows the unplug tooltip 150 units below itself. An
        /// empty slot hovered by a matching dragged item previews its plots and opens only when
        /// canPlug is true.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
                return;
            this.gameObject.SafePlayOneShot("event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
            if (!eventData.dragging) {
                this.imgRollover.gameObject.SetActive(true);
                this.imgRollover.color = new Color(0f, 1f, 1f, Mathf.Lerp(0.9f, 0.1f, 1f));
            }
            if ((UnityEngine.Object)this.uiEquipment != (UnityEngine.Object)null) {
                int plugCost = this.uiEquipment.iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>().GetPlugCost();
                if (plugCost == 0 || eventData.dragging)
                    return;
                this.hudTextInfoUnplug.transform.localPosition = this.transform.localPosition - new Vector3(0.0f, 150f, 0.0f);
                this.hudTextInfoUnplug.SetLinePhysical("Unplug", Color.cyan);
                this.hudTextInfoUnplug.ShowLineDamagePhysical(-1f);
            }
            else {
                if (!eventData.dragging || !this.isListeningToItem)
                    return;
                // pointerDrag may hold no UIEquipment, in which case nothing is previewed.
                UIEquipment component = eventData.pointerDrag.GetComponent<UIEquipment>();
                if (component == (UnityEngine.Object)null)
                    return;
                this.ShowAugments(component, true);
                if (!this.canPlug)
                    return;
                this.SetStateAvailable(true, false);
            }
        }

        /// <summary>
        /// During a drag the rollover stays, because it shows whether the item fits. Plots are
        /// hidden only for empty slots, since equipped ones keep their own. The lockers of an empty
        /// slot snap shut without animation.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
                return;
            if (!eventData.dragging)
                this.imgRollover.gameObject.SetActive(false);
            if ((UnityEngine.Object)this.uiEquipment == (UnityEngine.Object)null)
                this.HideAugments();
            this.hudTextInfoUnplug.ForceHide();
            this.SetStateDefault(false);
        }

        /// <summary>
        /// isListeningToItem means a matching item is being dragged. Whether it actually plugs is
        /// left to the window.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
                return;
            if (!this.isListeningToItem)
                return;
            UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>().PlugItemToTechpriest(eventData.pointerDrag.GetComponent<UIEquipment>(), this);
        }

        /// <summary>
        /// Looks for the first UIEquipment anywhere under the slot instead of reading the
        /// uiEquipment field.
        /// </summary>
        public void UnplugEquipement()
        {
            UIEquipment componentInChildren = this.GetComponentInChildren<UIEquipment>();
            if (componentInChildren != (UnityEngine.Object)null)
                componentInChildren.Unplug();
        }

        /// <summary>
        /// Only the right mouse button unplugs; it uses the same child lookup as UnplugEquipement.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Right)
                return;
            UIEquipment componentInChildren = this.GetComponentInChildren<UIEquipment>();
            if (componentInChildren != (UnityEngine.Object)null)
                componentInChildren.Unplug();
        }
    }
}
