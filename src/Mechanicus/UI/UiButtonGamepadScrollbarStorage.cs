/*
 * On gamepad only, sets the storage list's scrollbar from the selected blueprint's position. The
 * blueprint sits in a container under a category, and that category sits among other categories.
 * The scroll value is estimated from the blueprint's row-start index plus the sizes of the
 * categories above and below it, where each category counts as its child count plus rowCount. The
 * first ratio computed is cached and reused on every later select.
 */
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.GameSystems.Ui;

namespace Mechanicus.UI
{
	[RequireComponent(typeof(UiButton))]
	public class UiButtonGamepadScrollbarStorage : MonoBehaviour
	{
		private UiButton Button
		{
			get
			{
				if(refButton == null)
					refButton = GetComponent<UiButton>();
				return refButton;
			}
		}

		private UiButton refButton;
		public int rowCount;
		public UIBlueprint uiBlueprint;

		[SerializeField]
		private bool oneMinus;

		/// <summary>
		/// Stays null until the first select. No code in this class clears it, so later layout
		/// changes do not alter the value applied.
		/// </summary>
		private float? CachedScrollRatio;

		private void OnEnable()
		{
			Button.OnEventTriggered += OnEventTriggered;
		}
		private void OnDisable()
		{
			Button.OnEventTriggered -= OnEventTriggered;
		}
		
		private void OnEventTriggered(UiButton button, UiButton.EVENT evt, UnityEngine.EventSystems.BaseEventData eventData)
		{
			if(ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
				return;

			if(uiBlueprint.scrollbar == null)
				return;
			
			if(evt == UiButton.EVENT.ON_SELECT)
			{
				// Check the cache first
				if(CachedScrollRatio != null)
				{
					uiBlueprint.scrollbar.value = CachedScrollRatio.Value;
					return;
				}

				// This is the index within the blueprint's container, snapped down to the first
				// cell of its row; rowCount must be positive.
				int siblingIndex = uiBlueprint.transform.GetSiblingIndex();
				siblingIndex = siblingIndex - (siblingIndex % rowCount);

				// Number of cells from the row start to the end of the container.
				int siblingsAfter = uiBlueprint.transform.parent.childCount - siblingIndex;
				int categoriesOnTop = CategoriesOnTopByIndex();
				int categoriesOnBottom = CategoriesOnBottomByIndex();

				float togo = (float)(categoriesOnTop + siblingIndex);

				// For the first row of the first category, the scroll goes to the top value of 1.
				if (siblingIndex == 0 && categoriesOnTop == 0)
				{
					this.CachedScrollRatio = 1f;
					uiBlueprint.scrollbar.value = CachedScrollRatio.Value;
					return;
				}

				// When no category follows and at most two rows' worth of cells remain from this
				// row, the scroll goes to 0.
				if (categoriesOnBottom == 0 && siblingsAfter <= rowCount*2)
				{
					this.CachedScrollRatio = 0f;
					uiBlueprint.scrollbar.value = CachedScrollRatio.Value;
					return;
				}


				// Example: rowCount 4, index 6 snapping to 4, 20 cells in the container, and one
				// earlier category with 5 children (5 + 4 = 9 on top, 0 below). Then siblingsAfter
				// is 16, togo is 13, and the divisor is 9 + 4 + 4 + 16 + 0 = 33. That gives a
				// ratio of about 0.394 and a cached value of about 0.606.
				float ratio = togo / (categoriesOnTop + rowCount + siblingIndex + siblingsAfter + categoriesOnBottom);

				this.CachedScrollRatio = 1f - ratio;
				uiBlueprint.scrollbar.value = CachedScrollRatio.Value;
				return;
			}
		}

		/// <summary>
		/// Sums, over the categories earlier than the blueprint's own category, each one's
		/// container child count plus rowCount. Every sibling category must carry
		/// UIArkMechCustomizationStorageCategory, or the member access after GetComponent throws.
		/// </summary>
		private int CategoriesOnTopByIndex()
		{
			int count = 0;
			foreach(Transform sibling in uiBlueprint.transform.parent.parent.parent)
			{
				// Skips the blueprint's own category.
				if(sibling == uiBlueprint.transform.parent.parent)
					continue;

				// Cats on top
				if(sibling.GetSiblingIndex() < uiBlueprint.transform.parent.parent.GetSiblingIndex())
				{
					int cachedSiblingCount = sibling.GetComponent<UIArkMechCustomizationStorageCategory>().UIContainer.transform.childCount;
					count += cachedSiblingCount + rowCount;
				}
			}
			return count;
		}
		/// <summary>
		/// Computes the same sum as CategoriesOnTopByIndex, but over the categories later in the
		/// list.
		/// </summary>
		private int CategoriesOnBottomByIndex()
		{
			int count = 0;
			foreach(Transform sibling in uiBlueprint.transform.parent.parent.parent)
			{
				if(sibling == uiBlueprint.transform.parent.parent)
					continue;

				if(sibling.GetSiblingIndex() > uiBlueprint.transform.parent.parent.GetSiblingIndex())
				{
					int cachedSiblingCount = sibling.GetComponent<UIArkMechCustomizationStorageCategory>().UIContainer.transform.childCount;
					count += cachedSiblingCount + rowCount;
				}
			}
			return count;
		}

		/// <summary>
		/// For each category later in the list, counts its rows (child count divided by rowCount,
		/// rounded up) plus one. For example, 7 children with rowCount 3 add 3 + 1 = 4.
		/// </summary>
		private int CategoriesOnTop()
		{
			int count = 0;
			foreach(Transform sibling in uiBlueprint.transform.parent.parent.parent)
			{
				if(sibling == uiBlueprint.transform.parent.parent)
					continue;

				if(sibling.GetSiblingIndex() > uiBlueprint.transform.parent.parent.GetSiblingIndex())
				{
					int cachedSiblingCount = sibling.GetComponent<UIArkMechCustomizationStorageCategory>().UIContainer.transform.childCount;
					int rowsCount = cachedSiblingCount / rowCount;
					if(cachedSiblingCount % rowCount != 0)
						rowsCount++;
					count += rowsCount + 1;
				}
			}
			return count;
		}
		/// <summary>
		/// Does the same row count as CategoriesOnTop, but over the categories earlier in the list.
		/// </summary>
		private int CategoriesOnBottom()
		{
			int count = 0;
			foreach(Transform sibling in uiBlueprint.transform.parent.parent.parent)
			{
				if(sibling == uiBlueprint.transform.parent.parent)
					continue;

				if(sibling.GetSiblingIndex() < uiBlueprint.transform.parent.parent.GetSiblingIndex())
				{
					int cachedSiblingCount = sibling.GetComponent<UIArkMechCustomizationStorageCategory>().UIContainer.transform.childCount;
					int rowsCount = cachedSiblingCount / rowCount;
					if(cachedSiblingCount % rowCount != 0)
						rowsCount++;
					count += rowsCount + 1;
				}
			}
			return count;
		}
	}
}
