using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Container of the dungeon HUD shared by exploration and battle, such as the alarm gauge. Its
	/// parts show on their own; Hide hides them all while the container stays on, so each part can
	/// be shown again by itself.
	/// </summary>
	public class UIContainerCommon : MonoBehaviour, IUIElement
	{
		public UIAwakeLevel awakeLevel;

		public void Initialize()
		{
			if (awakeLevel == null)
			{
				awakeLevel = GetComponentInChildren<UIAwakeLevel>(true);
			}
		}

		public void Hide()
		{
			gameObject.SetActive(true);
			foreach (IUIElement element in GetComponentsInChildren<IUIElement>(true))
			{
				if (!ReferenceEquals(element, this))
				{
					element.Hide();
				}
			}
		}
	}
}
