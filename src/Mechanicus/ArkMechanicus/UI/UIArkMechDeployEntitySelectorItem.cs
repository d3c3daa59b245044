/*
 * Base for one row in the entity selector. It keeps the entity given by Populate, exposes a
 * per-row selection callback that the selector subscribes to, and reports hover through a shared
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mechanicus.Saves;
using Mechanicus.ArkMechanicus.Entities;
using DG.Tweening;
using Node = Mechanicus.ArkMechanicus.Entities.SkillTreeModel.Node;

namespace Mechanicus.ArkMechanicus.UI
{
	public abstract class UIArkMechDeployEntitySelectorItem : MonoBehaviour, IUIArkMechEntityData, IPointerEnterHandler,
	                                                          IPointerExitHandler
	{
		protected EntityData data;

		public Action<EntityData> onSelected;

		/// <summary>
		/// Static, so one handler receives hover from every row of every selector; assigning it
		/// with = replaces any earlier handler.
		/// </summary>
		public static Action<EntityData>                        onHover;
		
		public virtual void Populate(EntityData data)
		{
			this.data = data;
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			onHover?.Invoke(data);
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
		}
	}
}
