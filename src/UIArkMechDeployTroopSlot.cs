/*
 * Represents one troop type on the deployment screen, with a quantity counter kept at zero or
 * above and limited by a CanAdd predicate the caller supplies. Adding or removing changes the
 * count and invokes the matching callback with the slot's EntityData. Refresh then updates the
 * texts, the cost display and the button states, and fires onUpdate. The totals and GetEntities
 * all derive from quantity, so the deployment window can read capacity, cost and the units to
 * spawn. A left click takes the gamepad add path and a right click removes a unit.
 */
using System;
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIArkMechDeployTroopSlot : UIStateButton, IPointerClickHandler
{
    private int selectedQuantity = 0;
    public Image portrait;
    public Image border, locker;
    private Sprite normalBorder;
    public Sprite disabledBorder;
    public TextMeshProUGUI number;
    public TextMeshProUGUI cost;
    public Button add, remove;

    public Action<EntityData> onAdd, onRemove;
    public Action onUpdate;
    /// <summary>
    /// Supplied by the owner and called on every state update and before each add, so it must be
    /// set by Setup before any refresh.
    /// </summary>
    private Func<bool> CanAdd;

    public GameObject goQuantity;
    public UIArkMechCostHandler costHandler;
    public GameObject prefabCognitionCost;
    public GameObject cognitionCostContainer;

    [SerializeField]
    private GameObject btnGamepad;

    private EntityData entityData = null;
    public EntityData EntityData
    {
        get
        {
            return entityData;
        }
    }

    int quantity = 0;

    public void SetGameContext(IGameContext context)
    {
        UiButtonConstraintContext button = btnGamepad.GetComponent<UiButtonConstraintContext>();
        if (button != null)
        {
            button.SetGameContext(context);
        }
    }

    public void Setup(EntityData data, Func<bool> CanAdd, Action onUpdate = null, Action<EntityData> onAdd = null, Action<EntityData> onRemove = null)
    {
        this.entityData = data;
        this.CanAdd = CanAdd;
        this.onUpdate = onUpdate;
        this.onAdd = onAdd;
        this.onRemove = onRemove;
        this.normalBorder = border.sprite;
        border.sprite = disabledBorder;

        add.onClick.RemoveAllListeners();
        add.onClick.AddListener(Add);
        remove.onClick.RemoveAllListeners();
        remove.onClick.AddListener(Remove);

        // Each Setup starts the count at zero, so the totals and GetEntities report nothing until
        // units are added again.
        quantity = 0;

        locker.gameObject.SetActive(false);
        costHandler.gameObject.SetActive(true);
        cognitionCostContainer.SetActive(true);

        if (cognitionCostContainer != null)
        {
            cognitionCostContainer.SetActive(data.baseData.IsTroop());
            foreach (Transform obj in cognitionCostContainer.transform)
            {
                GameObject.Destroy(obj.gameObject);
            }

            // This cost decides the final visibility. The container shows one icon per point when
            // the cost is positive and is hidden otherwise; a cost of 3 creates three icons.
            int cost = data.GetDeploymentCognitionCost();
            if (cost > 0)
            {
                cognitionCostContainer.SetActive(true);
            }
            else
            {
                cognitionCostContainer.SetActive(false);
            }

            for (int i = 0; i < cost; ++i)
            {
                GameObject.Instantiate(prefabCognitionCost, cognitionCostContainer.transform);
            }
        }

        Refresh();
    }

    private void Refresh()
    {
        portrait.sprite = entityData.baseData.sprAvatar;
        number.text = quantity.ToString();
        cost.text = entityData.baseData.deploymentCost.ToString();
        costHandler.Initialize(entityData.baseData.GetMissionDeploymentCost(), false, true, false, false, null);
        // UpdateState runs before onUpdate, so this slot's own buttons are current when the owner
        // reacts.
        UpdateState();
        if (onUpdate != null)
            onUpdate();
    }

    public void UpdateState()
    {
        // The add button's state comes only from CanAdd and is re-evaluated on each refresh.
        if (!CanAdd())
        {
            add.interactable = false;
        }
        else
        {
            add.interactable = true;
        }

        if (quantity == 0)
        {
            remove.interactable = false;
            border.sprite = disabledBorder;
        }
        else
        {
            remove.interactable = true;
            border.sprite = normalBorder;
        }
    }

    void Add()
    {
        if (CanAdd())
        {
            // The callback fires before quantity changes, so the owner sees the count from before
            // the add.
            if (onAdd != null)
                onAdd(entityData);
            quantity += 1;
            Refresh();
        }
    }

    public void Remove()
    {
        // Removing at zero does nothing, which keeps quantity non-negative.
        if (quantity > 0)
        {
            if (onRemove != null)
                onRemove(entityData);
            quantity -= 1;
            Refresh();
        }
    }

    public void AddWithGamepad()
    {
        // The deployment window can veto the add before CanAdd is checked. A veto plays no sound
        // and changes nothing.
        UIArkMechWindowMission window = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
        // Check if we can add the troop
        if (!window.deploymentWindow.CanAddTroop(this))
        {
            return;
        }

        if (CanAdd())
        {
            if (onAdd != null)
                onAdd(entityData);
            this.gameObject.SafePlayOneShot("event:/UI/M_UI_Bouton_plus_et_moins_dans_Deployement");
            this.gameObject.SafePlayOneShot(EntityData.baseData.sfxSelectionHub);
            quantity += 1;
            Refresh();
        }
    }

    public int GetDeploymentCapacityUsed()
    {
        // For example, 3 units with a deployment cost of 2 use 6 capacity.
        return quantity * entityData.baseData.deploymentCost;
    }

    public int GetMissionCost()
    {
        return quantity * entityData.baseData.GetMissionDeploymentCost();
    }

    public List<EntityData> GetEntities()
    {
        List<EntityData> datas = new List<EntityData>();

        // Builds a new list with one entry per unit, each made by EntityData.Create from the same
        // base data; quantity 0 returns an empty list.
        for (int i = 0; i < quantity; i++)
        {
            datas.Add(EntityData.Create(entityData.baseData));
        }

        return datas;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (entityData == null)
            return;

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // A left click goes through the same checks and sounds as the gamepad add, not the add
            // button's plain Add.
            AddWithGamepad();
        }

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            // A right click removes one unit; other mouse buttons do nothing.
            Remove();
        }
    }
}
