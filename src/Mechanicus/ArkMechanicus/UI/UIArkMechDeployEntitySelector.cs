/*
 * Shows a pop-up list from which the player picks one entity. Pop collapses the panel to zero
 * height, destroys the old rows, creates one prefab row per entity wired to OnSelected, stores the
 * caller's callback and tweens the panel back to full size. Picking a row passes the entity to
 * that callback, then shrinks the panel and deactivates it when the tween ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mechanicus.Saves;
using Mechanicus.ArkMechanicus.Entities;
using DG.Tweening;
using Node = Mechanicus.ArkMechanicus.Entities.SkillTreeModel.Node;

namespace Mechanicus.ArkMechanicus.UI
{
	public class UIArkMechDeployEntitySelector : MonoBehaviour
	{
		public RectTransform container;
		public UIArkMechDeployEntitySelectorItem prefabEntityItem;

		private Action<EntityData> onSelected;

		public void Pop(List<EntityData> entities, Action<EntityData> onSelected)
		{
			transform.localScale = new Vector3(1f, 0f, 1f);
			gameObject.SetActive(true);


			for (int i = container.childCount - 1; i >= 0; i--)
			{
				Destroy(container.GetChild(i).gameObject);
			}


			// With no save loaded the panel stays active but empty at zero height, because the
			// grow tween is never started and the previous callback is kept.
			if (SaveManager.Get() == null)
			{
				return;
			}

			Debug.Log("Opening selector");
			foreach (var entity in entities)
			{
				var entityItem = Instantiate(prefabEntityItem);
				entityItem.GetComponent<RectTransform>().SetParent(container, false);
				entityItem.Populate(entity);
				entityItem.onSelected += OnSelected;
			}

			this.onSelected = onSelected;

			transform.DOScale(Vector3.one, 0.15f);
		}


		public void OnSelected(EntityData entity)
		{
			onSelected?.Invoke(entity);
			transform.DOScale(new Vector3(1f, 0f, 1f), 0.15f).OnComplete(() => { gameObject.SetActive(false); });
		}
	}
}
