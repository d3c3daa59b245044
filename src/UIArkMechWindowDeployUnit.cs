/*
 * Shows one slot of the deploy window: a portrait, a life and armour bar, a selection frame, a
 * lock overlay and a remove button for an entity or a techpriest. Populate fills the slot and
 * stores the caller's callbacks, and Clean empties it. Both go through Initialize, which creates
 * the life bar from a library prefab the first time. Left clicks report the stored entity through
 * OnSelected. Right clicks run Remove, which hands the entity back through whichever remove
 * callback the last Populate set. Select lets the owner mark the slot that matches a chosen
 * entity.
 */
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenveVik.AssetLibrary;

public class UIArkMechWindowDeployUnit : MonoBehaviour, IUIElement, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Entity shown in the slot. It is null after Clean, which stops the hover text from showing.
    /// </summary>
    private EntityData entityData;

    public event System.Action<EntityData> OnSelected;

    /// <summary>
    /// Each Populate overload sets only one of the two remove callbacks and nulls the other, so
    /// Remove calls just the matching one.
    /// </summary>
    public System.Action<EntityData> onRemove;
    public System.Action<TechpriestData> onRemoveTechpriest;

    public Image portrait;
    public Image imgSelected;
    public Image locker;

    /// <summary>
    /// Created on demand by Initialize rather than serialized, so every method that touches it must
    /// run Initialize first.
    /// </summary>
    HUDEntityLife hudEntityLife;

    [SerializeField]
    private GameObject btnRemove;

    #region IUIElement implementation

    public void Populate(EntityData entityData, System.Action<EntityData> onSelected, System.Action<EntityData> onRemove)
    {
        // Initialize runs first because hudEntityLife stays null until the prefab is instantiated.
        Initialize();

        this.entityData = entityData;

        portrait.gameObject.SetActive(true);
        portrait.sprite = entityData.baseData.sprAvatar;
        portrait.material = entityData.baseData.matAvatar;

        // Subscribe to the event
        OnSelected += onSelected;
        this.onRemove = onRemove;
        this.onRemoveTechpriest = null;

        hudEntityLife.gameObject.SetActive(true);
        hudEntityLife.Reveal();
        // Both current and maximum health are set to the HP maximum attribute, so a plain entity
        // always shows a full bar.
        hudEntityLife.SetHealth(
            (int)entityData.attributes.GetValue<AttributeHPMax>(),
            (int)entityData.attributes.GetValue<AttributeHPMax>()
            );
        hudEntityLife.SetArmorPhysical((int)entityData.attributes.GetValue<AttributeArmorPhysicalMax>());
        hudEntityLife.SetArmorEnergetic((int)entityData.attributes.GetValue<AttributeArmorEnergeticMax>());

        btnRemove.SetActive(true);
    }

    public void Populate(TechpriestData techpriestData, System.Action<EntityData> onSelected, System.Action<TechpriestData> onRemove)
    {
        Initialize();

        // A TechpriestData is stored in the EntityData field, which lets Remove cast it back for
        // onRemoveTechpriest.
        this.entityData = techpriestData;

        portrait.gameObject.SetActive(true);
        portrait.sprite = techpriestData.GetInfo().avatarEnabled;
        portrait.material = techpriestData.GetInfo().matAvatar;

        // Subscribe to the event
        OnSelected += onSelected;
        this.onRemove = null;
        this.onRemoveTechpriest = onRemove;

        hudEntityLife.gameObject.SetActive(true);
        hudEntityLife.Reveal();
        // Unlike the entity overload, current health comes from GetLife, so a wounded techpriest
        // shows a partial bar against its HP maximum.
        hudEntityLife.SetHealth(
            techpriestData.GetLife(),
            (int)techpriestData.attributes.GetValue<AttributeHPMax>()
            );
        hudEntityLife.SetArmorPhysical((int)techpriestData.attributes.GetValue<AttributeArmorPhysicalMax>());
        hudEntityLife.SetArmorEnergetic((int)techpriestData.attributes.GetValue<AttributeArmorEnergeticMax>());

        btnRemove.SetActive(true);
    }

    public void Clean()
    {
        // Calling Initialize here guarantees hudEntityLife exists, so hiding it on a
        // never-populated slot does not hit a null reference.
        Initialize();

        this.entityData = null;

        portrait.gameObject.SetActive(false);
        hudEntityLife.gameObject.SetActive(false);

        btnRemove.SetActive(false);
    }

    public void Lock()
    {
        // Locking also hides the remove button. Unlock only hides the locker, so the button stays
        // hidden until the next Populate.
        locker.gameObject.SetActive(true);
        btnRemove.SetActive(false);
    }

    public void Unlock()
    {
        locker.gameObject.SetActive(false);
    }
    #endregion

    #region IPointerClickHandler implementation
    public void OnPointerClick(PointerEventData eventData)
    {
        // A left click needs at least one subscriber. The event passes the stored entity, which
        // may be null after Clean.
        if (eventData.button == PointerEventData.InputButton.Left && OnSelected != null)
        {
            OnSelected(entityData);
        }

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            this.Remove();
        }
    }

    public void Remove()
    {
        if (onRemove != null)
        {
            onRemove(entityData);
        }
        if (onRemoveTechpriest != null)
        {
            // The as cast yields null if the stored entity is not a TechpriestData.
            onRemoveTechpriest(entityData as TechpriestData);
        }
    }

    #endregion

    public bool Select(EntityData entityData, bool force = false)
    {
        // The slot counts as selected when it holds the given entity or force is true. White marks
        // that frame, and (0, 0.5, 1) tints every other slot, so the owner can call this on each
        // slot with the same entity and get true only from the match.
        if (entityData == this.entityData || force)
        {
            imgSelected.color = Color.white;
            return true;
        }
        else
        {
            imgSelected.color = new Color(0f, 0.5f, 1f);
            return false;
        }
    }

    #region IPointerEnterHandler implementation
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (entityData == null)
        {
            return;
        }
        // The hover label is an optional child; a slot without a HUDTextInfo shows nothing.
        if (GetComponentInChildren<HUDTextInfo>() == null)
        {
            return;
        }
        GetComponentInChildren<HUDTextInfo>().SetLine1(entityData.GetName(), Color.white);
        GetComponentInChildren<HUDTextInfo>().ShowLine1(-1);
    }
    #endregion

    #region IPointerExitHandler implementation
    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        // Exit only checks the child lookup, so it hides the label even on an empty slot.
        if (GetComponentInChildren<HUDTextInfo>() == null)
        {
            return;
        }
        GetComponentInChildren<HUDTextInfo>().ForceHide();
    }
    #endregion

    public void Initialize()
    {
        if (hudEntityLife == null)
        {
            // The null check means the bar is created once per slot, and later Populate and Clean
            // calls reuse the same instance.
            hudEntityLife = Instantiate(AssetLibrary.Get<UILibrary>().prefabHudEntityLife, transform);
            // Places the bar two units below the slot's anchor point.
            hudEntityLife.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);
        }

        if (GetComponentInChildren<HUDTextInfo>() != null)
        {
            // This runs on every Initialize, so the hover label is reinitialized each time the
            // slot is populated or cleaned.
            GetComponentInChildren<HUDTextInfo>().Initialize();
        }
    }

    public void Hide()
    {
    }
}
