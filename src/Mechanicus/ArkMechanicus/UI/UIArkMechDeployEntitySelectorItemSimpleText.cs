/*
 * Selector row that shows the entity's name as text. It switches the text between the normal and
 * hover colors on pointer enter and exit, and fires the row's selection callback on click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Mechanicus.Saves;
using Mechanicus.ArkMechanicus.Entities;
using DG.Tweening;
using Node = Mechanicus.ArkMechanicus.Entities.SkillTreeModel.Node;

namespace Mechanicus.ArkMechanicus.UI
{
public class UIArkMechDeployEntitySelectorItemSimpleText : UIArkMechDeployEntitySelectorItem,  IPointerClickHandler
{
	public Text nameText;

	public Color normal;
	public Color hover;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		// Requires onSelected to be set, which the selector's Pop does when it creates the row.
		onSelected.Invoke(data);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		nameText.color = normal;
	}

	public override void Populate(EntityData data)
	{
		base.Populate(data);
		nameText.text = data.GetName();
		nameText.color = normal;
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		nameText.color = hover;
	}
}
}
