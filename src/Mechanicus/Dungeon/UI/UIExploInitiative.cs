using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Who starts the next battle, as the exploration gives it: 1 the Necrons, -1 the Mechanicus,
	/// 0 the usual order, which shows nothing.
	/// </summary>
	public class UIExploInitiative : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private GameObject necronInitiative;

		[SerializeField]
		private GameObject mechanicusInitiative;

		[SerializeField]
		private TextMeshProUGUI txtInitiative;

		private int initiative;

		public void Initialize()
		{
			initiative = 0;
		}

		public void Refresh(int initiative)
		{
			this.initiative = initiative;
			if (initiative == 0)
			{
				Hide();
				return;
			}

			gameObject.SetActive(true);
			if (necronInitiative != null)
			{
				necronInitiative.SetActive(initiative > 0);
			}
			if (mechanicusInitiative != null)
			{
				mechanicusInitiative.SetActive(initiative < 0);
			}
			if (txtInitiative != null)
			{
				txtInitiative.text = initiative > 0 ? "+" + initiative : initiative.ToString();
			}
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
