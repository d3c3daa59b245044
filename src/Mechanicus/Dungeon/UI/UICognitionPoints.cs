using System.Globalization;
using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.UI {
	/// <summary>
	/// Counter of the cognition points of the Mechanicus side. A preview shows what would be left
	/// after spending a cost, for example 7 points with a skill costing 3 previews 4; a cost of 0
	/// ends the preview. A cost higher than the points previews 0 in the missing colour.
	/// </summary>
	public class UICognitionPoints : MonoBehaviour, IUIElement {
		[SerializeField]
		private TextMeshProUGUI txtPoints;
		[SerializeField]
		private GameObject      previewContainer;
		[SerializeField]
		private TextMeshProUGUI txtPreview;
		[SerializeField]
		private Color           colorPreview = new Color(0.18f, 0.85f, 0.85f, 1f);
		[SerializeField]
		private Color           colorMissing = new Color(0.95f, 0.25f, 0.20f, 1f);

		private int points;
		private int previewCost;

		/// <summary>
		/// Points left once the previewed cost is spent, never below 0.
		/// </summary>
		public int PreviewPoints {
			get { return Mathf.Max(0, points - previewCost); }
		}

		public bool IsPreviewing {
			get { return previewCost > 0; }
		}

		public void Initialize() {
			points      = 0;
			previewCost = 0;
			Refresh();
		}

		public void Show() {
			gameObject.SetActive(true);
		}

		/// <summary>
		/// The counter stays in place; only the preview is cleared, so it never outlives the
		/// action that asked for it.
		/// </summary>
		public void Hide() {
			previewCost = 0;
			Refresh();
		}

		public void SetPoints(int points) {
			this.points = Mathf.Max(0, points);
			Refresh();
		}

		public void Preview(int points, int cost) {
			this.points = Mathf.Max(0, points);
			previewCost = Mathf.Max(0, cost);
			Refresh();
		}

		private void Refresh() {
			if ( txtPoints != null ) {
				txtPoints.text = points.ToString(CultureInfo.InvariantCulture);
			}

			if ( previewContainer != null ) {
				previewContainer.SetActive(IsPreviewing);
			}

			if ( txtPreview != null ) {
				txtPreview.text  = IsPreviewing ? PreviewPoints.ToString(CultureInfo.InvariantCulture) : string.Empty;
				txtPreview.color = previewCost > points ? colorMissing : colorPreview;
			}
		}
	}
}
