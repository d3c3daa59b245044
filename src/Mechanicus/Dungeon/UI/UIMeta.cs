/*
 * Turns the meta layer of the interface on and off: the pivot object, the menu button and the
 * blackstone resource display.
 */
using Mechanicus.Dungeon.Data.Level;
using System.Collections;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	public class UIMeta : MonoBehaviour, IUIElement
	{
		public GameObject pivot;
		public UIResourceBlackstone resourceBlackstone;

		private GameObject loadingRef;

		public void Initialize()
		{
		}

		public void Show()
		{
			pivot.SetActive(true);
			UIManager.GetUI<UIBtnMenu>().Show();
			UIManager.GetUI<UIBtnMenu>().SetInteractable(true);
			resourceBlackstone.gameObject.SetActive(true);
		}

		/// <summary>
		/// After half a second it destroys the object held in loadingRef, then shows the same parts
		/// as Show.
		/// </summary>
		private IEnumerator ShowDelayed()
		{
			yield return new WaitForSeconds(0.5f);
			Destroy(loadingRef);
			pivot.SetActive(true);
			UIManager.GetUI<UIBtnMenu>().Show();
			UIManager.GetUI<UIBtnMenu>().SetInteractable(true);
			resourceBlackstone.gameObject.SetActive(true);
		}

		/// <summary>
		/// Only blocks the menu button, while the pivot and resource display stay visible.
		/// </summary>
		public void Disable()
		{
			UIManager.GetUI<UIBtnMenu>().SetInteractable(false);
		}

		/// <summary>
		/// Leaves the menu button as it is.
		/// </summary>
		public void Hide()
		{
			pivot.SetActive(false);
			resourceBlackstone.gameObject.SetActive(false);
		}
	}
}
