using System;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.Fmod;
using FMODUnity;
using JetBrains.Annotations;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Icon of one piece of gear on the customization screen. Gear taken from the storage is
    /// dragged onto a slot; the static drag events let every slot react to the drag. A drag that
    /// does not end plugged into a slot destroys the copy.
    /// </summary>
    public class UIEquipment : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public enum STATE
        {
            NONE,
            DRAGGING,
            PLUGGED
        }

        public static event Action<UIEquipment> OnBeganDrag;
        public static event Action<UIEquipment> OnDrag;
        public static event Action<UIEquipment> OnEndDrag;

        public Image icon;
        public RectTransform container;

        [SerializeField]
        private float defaultScale = 1f;

        [SerializeField, DrawWithUnity, EventRef]
        private string beginDragWeaponEvent;

        [SerializeField, DrawWithUnity, EventRef]
        private string beginDragObjectEvent;

        public IEquipment iEquipment;
        public UIArkMechCustomizationSlot arkMechCustomizationSlot;
        public STATE state = STATE.NONE;
        public BlueprintData blueprintData;

        /// <summary>
        /// Drag sound of a weapon; the slot stops it when the weapon is plugged.
        /// </summary>
        public FmodEventInstance instanceBeginDragWeaponEvent;

        private UIEquipmentInfos equipmentInfos;

        public float DefaultScale
        {
            get { return defaultScale; }
        }

        /// <summary>
        /// Instantiates the library prefab under parent and fills it with the gear. A slot given
        /// here only records where the gear sits; plugging is done by the slot's Equip.
        /// </summary>
        public static UIEquipment Create(Transform parent, [NotNull] IEquipment equipment, UIArkMechCustomizationSlot slot = null, BlueprintData blueprintData = null)
        {
            UIEquipment uiEquipment = Instantiate(AssetLibrary.Get<UILibrary>().prEquipment, parent);
            uiEquipment.transform.localPosition = Vector3.zero;
            uiEquipment.transform.localScale = Vector3.one;
            uiEquipment.Populate(equipment, slot, blueprintData);
            return uiEquipment;
        }

        public void Populate([NotNull] IEquipment equipment, UIArkMechCustomizationSlot slot = null, BlueprintData blueprintData = null)
        {
            this.iEquipment = equipment;
            this.arkMechCustomizationSlot = slot;
            this.blueprintData = blueprintData;
            this.state = STATE.NONE;

            EquipmentBehaviourIcon behaviourIcon = equipment.Get<EquipmentBehaviourIcon>();
            if (icon != null && behaviourIcon != null)
            {
                icon.sprite = behaviourIcon.icon;
            }

            if (container != null)
            {
                container.localScale = Vector3.one * defaultScale;
            }
        }

        /// <summary>
        /// True when the gear can go into that slot.
        /// </summary>
        public bool IsForSlot(SLOT slot)
        {
            if (iEquipment == null)
            {
                return false;
            }

            EquipmentBehaviourModelCustomizeTechpriest customize = iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
            if (customize == null)
            {
                return false;
            }

            return customize.GetAvailableSlots().Contains(slot);
        }

        /// <summary>
        /// Removes plugged gear from its slot through the customization window, which updates the
        /// techpriest, then destroys this icon.
        /// </summary>
        public void Unplug()
        {
            if (state != STATE.PLUGGED || arkMechCustomizationSlot == null)
            {
                return;
            }

            UIArkMechCustomizationSlot slot = arkMechCustomizationSlot;
            arkMechCustomizationSlot = null;
            state = STATE.NONE;
            HideInfos();

            UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            if (window != null)
            {
                window.UnPlugItemToTechpriest(slot);
            }
            else
            {
                slot.UnEquip();
            }

            Destroy(gameObject);
        }

        /// <summary>
        /// Starts dragging gear that is not plugged: the icon is lifted to the canvas so it draws
        /// above the lists, and the slots are told through OnBeganDrag.
        /// </summary>
        public void OnBeginDrag()
        {
            if (UIArkMechanicus.IsLocked || state != STATE.NONE || iEquipment == null)
            {
                return;
            }

            state = STATE.DRAGGING;
            HideInfos();

            Canvas canvas = GetComponentInParent<Canvas>();
            if (canvas != null)
            {
                transform.SetParent(canvas.transform, true);
            }
            transform.SetAsLastSibling();

            EquipmentBehaviourModelCustomizeTechpriest customize = iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
            bool isWeapon = customize != null && (customize.GetAvailableSlots().Contains(SLOT.WEAPON_RIGHT) || customize.GetAvailableSlots().Contains(SLOT.HANDS));
            if (isWeapon && !string.IsNullOrEmpty(beginDragWeaponEvent))
            {
                instanceBeginDragWeaponEvent = new FmodEventInstance(beginDragWeaponEvent);
                instanceBeginDragWeaponEvent.Start();
            }
            else if (!string.IsNullOrEmpty(beginDragObjectEvent))
            {
                gameObject.SafePlayOneShot(beginDragObjectEvent);
            }

            if (OnBeganDrag != null)
            {
                OnBeganDrag(this);
            }
        }

        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            OnBeginDrag();
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            if (state != STATE.DRAGGING)
            {
                return;
            }

            if (eventData != null)
            {
                transform.position = new Vector3(eventData.position.x, eventData.position.y, transform.position.z);
            }

            if (OnDrag != null)
            {
                OnDrag(this);
            }
        }

        /// <summary>
        /// Drop handlers run before this, so gear dropped on a slot that accepted it is already
        /// PLUGGED here; anything else was a copy taken from the storage and is destroyed.
        /// </summary>
        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            if (state == STATE.NONE)
            {
                return;
            }

            bool plugged = state == STATE.PLUGGED;
            if (!plugged)
            {
                state = STATE.NONE;
                if (instanceBeginDragWeaponEvent != null)
                {
                    instanceBeginDragWeaponEvent.Stop(2f);
                    instanceBeginDragWeaponEvent = null;
                }
            }

            if (OnEndDrag != null)
            {
                OnEndDrag(this);
            }

            if (!plugged)
            {
                Destroy(gameObject);
            }
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            if (state == STATE.DRAGGING || iEquipment == null)
            {
                return;
            }
            if (eventData != null && eventData.dragging)
            {
                return;
            }

            UIEquipmentInfos prefab = AssetLibrary.Get<UILibrary>().prEquipmentInfos;
            if (prefab == null)
            {
                return;
            }

            if (equipmentInfos == null)
            {
                equipmentInfos = Instantiate(prefab);
                equipmentInfos.Init(transform);
            }
            equipmentInfos.Show(iEquipment, null, 0, true);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            HideInfos();
        }

        private void OnDisable()
        {
            HideInfos();
        }

        private void OnDestroy()
        {
            if (equipmentInfos != null)
            {
                Destroy(equipmentInfos.gameObject);
                equipmentInfos = null;
            }
        }

        private void HideInfos()
        {
            if (equipmentInfos != null)
            {
                equipmentInfos.Hide();
            }
        }
    }
}
