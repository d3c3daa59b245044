/*
 * Canticle tab of the shop. Refresh finds the canticle items under their container, initializes
 * them, gives them the shared scrollbar and hooks their rollover callbacks. It then replaces the
 * single preview card with a fresh, inactive copy of the prefab. Rollover shows and fills that
 * card for the hovered canticle, and rollout hides it.
 */
using System.Collections.Generic;
using Mechanicus.Data.Canticles;
using Mechanicus.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechShopCanticles : MonoBehaviour {

	[SerializeField]
	private UICanticleCard canticleCardPrefab;
	private UICanticleCard canticleCardPreview;

	[SerializeField]
	private GameObject canticleCardContainerGo;
	
	private List<UIArkMechShopCanticleItem> canticleItems;

	[SerializeField]
	private GameObject containerCanticleItemGo;

	[SerializeField]
	private Scrollbar scrollbar;

	public void Refresh() {
		canticleItems = new List<UIArkMechShopCanticleItem>();
		// Without the true flag, only active items are picked up.
		foreach (var canticleItem in containerCanticleItemGo.GetComponentsInChildren<UIArkMechShopCanticleItem>()) {
			canticleItem.Initialize();
			
			if (canticleItem.scrollbarCanticle != null) {
				canticleItem.scrollbarCanticle.scrollbar = scrollbar;
			}

			canticleItem.onRollover = Preview;
			canticleItem.onRollout = UnPreview;
		}
		
		// Destroying the old card first keeps exactly one preview card in the container across
		// repeated Refresh calls.
		if (canticleCardPreview != null) {
			Destroy(canticleCardPreview.gameObject);
		}
		
		canticleCardPreview = Instantiate(canticleCardPrefab, canticleCardContainerGo.transform);
		canticleCardPreview.gameObject.SetActive(false);
	}

	private void Preview(Canticle canticle) {
		// A null canticle leaves the card as it is. Otherwise Refresh must have run first, or the
		// card is null.
		if (canticle == null) {
			return;
		}
		
		canticleCardPreview.gameObject.SetActive(true);
		canticleCardPreview.Initialize(canticle);
	}

	private void UnPreview() {
		if (canticleCardPreview != null) {
			canticleCardPreview.gameObject.SetActive(false);
		}
	}
	
}
