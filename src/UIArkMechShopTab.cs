/*
 * Tab header in the shop. Focus and Blur show or hide the selected icon. Hovering turns the main
 * icon white, and leaving or re-enabling the tab returns it to 0.8 grey. ExecuteInEditMode makes
 * OnEnable apply that grey in the editor as well.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIArkMechShopTab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public Image icon;
	public Image iconSelected;

	public void Focus() {
		iconSelected.gameObject.SetActive(true);
	}

	public void Blur() {
		iconSelected.gameObject.SetActive(false);
	}

	private void OnEnable() {
		icon.color = new Color(0.8f, 0.8f, 0.8f);
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		icon.color = Color.white;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		icon.color = new Color(0.8f, 0.8f, 0.8f);
	}
}
