using System;
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Entry for one blueprint, in the shop and in the customization storage. Its background uses the
/// library sprites for the pointer state, with the CP variants for gear that costs plug points. A
/// locked blueprint shows its locker unless forceUnlock is set. In the shop a click opens the buy
/// popup; a silent entry only displays.
/// </summary>
public class UIBlueprint : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private Blueprint blueprint;

    public Image imgBackground;
    public Image imgIcon;
    public GameObject locker;
    public TextMeshProUGUI txtCost;

    public bool forceUnlock;
    public bool silent;
    public Scrollbar scrollbar;

    public Action<Blueprint> onPointerEnter;
    public Action onPointerExit;
    public Action<UIBlueprint, PointerEventData> onBeginDrag;

    private bool isPointerInside;
    private bool isPressed;
    private UIEquipment draggedEquipment;

    public Blueprint Blueprint
    {
        get { return blueprint; }
    }

    public bool IsUnlocked
    {
        get { return forceUnlock || (blueprint != null && blueprint.IsUnlocked()); }
    }

    /// <summary>
    /// Shows the blueprint set in the scene.
    /// </summary>
    public void Initialize()
    {
        Initialize(blueprint);
    }

    public void Initialize(Blueprint blueprint)
    {
        this.blueprint = blueprint;
        isPointerInside = false;
        isPressed = false;
        Refresh();
    }

    public void Refresh()
    {
        if (blueprint == null)
        {
            return;
        }

        Equipment equipment = blueprint.GetEquipment();
        if (imgIcon != null && equipment != null)
        {
            EquipmentBehaviourIcon behaviourIcon = equipment.Get<EquipmentBehaviourIcon>();
            if (behaviourIcon != null)
            {
                imgIcon.sprite = behaviourIcon.icon;
            }
            imgIcon.color = IsUnlocked ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
        }

        if (locker != null)
        {
            locker.SetActive(!IsUnlocked);
        }

        if (txtCost != null)
        {
            txtCost.text = blueprint.cost.ToString();
            txtCost.gameObject.SetActive(!IsUnlocked);
        }

        RefreshBackground();
    }

    /// <summary>
    /// Makes a new gear icon for this blueprint at the entry's place; dragging it to a slot plugs
    /// the gear, and it is destroyed when the drag ends anywhere else.
    /// </summary>
    public UIEquipment GetEquipment()
    {
        if (blueprint == null)
        {
            return null;
        }

        IEquipment equipment = new EquipmentInstance(blueprint.GetEquipment(), true);
        equipment.Initialize(EntityEmpty.blank);
        draggedEquipment = UIEquipment.Create(transform, equipment);
        return draggedEquipment;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointerInside = true;
        RefreshBackground();
        if (silent)
        {
            return;
        }

        gameObject.SafePlayOneShot("event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
        if (onPointerEnter != null)
        {
            onPointerEnter(blueprint);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerInside = false;
        isPressed = false;
        RefreshBackground();
        if (silent)
        {
            return;
        }

        if (onPointerExit != null)
        {
            onPointerExit();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        RefreshBackground();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
        RefreshBackground();
    }

    /// <summary>
    /// Entries that can be dragged to the storage slots do not open the shop popup.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (silent || blueprint == null || onBeginDrag != null)
        {
            return;
        }
        if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        UIArkMechWindowShop window = GetComponentInParent<UIArkMechWindowShop>(true);
        UIArkMechShopBlueprintPopup popup = window != null ? window.GetComponentInChildren<UIArkMechShopBlueprintPopup>(true) : null;
        if (popup != null)
        {
            popup.Show(this);
        }
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        draggedEquipment = null;
        if (silent || !IsUnlocked || onBeginDrag == null)
        {
            return;
        }

        onBeginDrag(this, eventData);
    }

    /// <summary>
    /// When the drag stays on this entry, the events are handed to the gear icon it created.
    /// </summary>
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if (draggedEquipment == null || (eventData != null && eventData.pointerDrag == draggedEquipment.gameObject))
        {
            return;
        }

        ((IDragHandler)draggedEquipment).OnDrag(eventData);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        UIEquipment equipment = draggedEquipment;
        draggedEquipment = null;
        if (equipment == null || (eventData != null && eventData.pointerDrag == equipment.gameObject))
        {
            return;
        }

        ((IEndDragHandler)equipment).OnEndDrag(eventData);
    }

    private void RefreshBackground()
    {
        if (imgBackground == null || blueprint == null)
        {
            return;
        }

        UILibrary library = AssetLibrary.Get<UILibrary>();
        if (library == null)
        {
            return;
        }

        bool hasPlugCost = false;
        Equipment equipment = blueprint.GetEquipment();
        if (equipment != null)
        {
            EquipmentBehaviourModelCustomizeTechpriest customize = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
            hasPlugCost = customize != null && customize.GetPlugCost() > 0;
        }

        if (isPressed)
        {
            imgBackground.sprite = hasPlugCost ? library.sprBlueprintPressedCP : library.sprBlueprintPressed;
        }
        else if (isPointerInside)
        {
            imgBackground.sprite = hasPlugCost ? library.sprBlueprintHighlightCP : library.sprBlueprintHighlight;
        }
        else
        {
            imgBackground.sprite = hasPlugCost ? library.sprBlueprintNormalCP : library.sprBlueprintNormal;
        }
    }
}
