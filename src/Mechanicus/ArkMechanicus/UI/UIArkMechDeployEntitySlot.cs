/*
 * Deploy slot that shows one entity's name and reacts to the pointer. Hovering tints the name and,
 * when the slot is filled, raises a static hover event. Clicking empties the slot; a left click
 * also raises onClicked so a listener can react, while a right click only clears.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Mechanicus.ArkMechanicus.Entities;

namespace Mechanicus.ArkMechanicus.UI
{
public class UIArkMechDeployEntitySlot : MonoBehaviour, IUIArkMechEntityData, IPointerClickHandler, IPointerEnterHandler,
                                         IPointerExitHandler
{
	protected EntityData data;

	public Text entityName;

	public event Action<EntityData, UIArkMechDeployEntitySlot> onClicked;

	public event Action onRemoved;

	public Color normal;

	public Color hover;

	private void Awake()
	{
		entityName.color = normal;
		entityName.text = string.Empty;
	}

	public EntityData GetData()
	{
		return data;
	}
	
	protected virtual void Clear()
	{
		data              = null;
		entityName.color = normal;
		entityName.text  = string.Empty;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			// Clear runs before the events, so data is already null and onClicked listeners
			// receive null plus this slot, not the entity that was removed.
			Clear();
			onRemoved?.Invoke();
			onClicked?.Invoke(data, this);
		}
		else if (eventData.button == PointerEventData.InputButton.Right)
		{
			Clear();
			onRemoved?.Invoke();
		}
	}

	public virtual void Populate(EntityData data)
	{
		this.data           = data;
		// data must not be null, because the name is read from it directly.
		entityName.text = data.GetName();
	}

	public static event Action<EntityData> onHover;

	public void OnPointerEnter(PointerEventData eventData)
	{
		// An empty slot raises no hover event but still tints its name.
		if (onHover != null && data != null)
		{
			onHover.Invoke(data);
		}

		entityName.color = hover;
	}

 	public void OnPointerExit(PointerEventData eventData)
	{
	 	entityName.color = normal;
	}
}
}
