/*
 * A stepper that moves through a serialized list of Choice entries with previous and next buttons.
 * Setup stores the owner's callback and selects the entry matching a starting value. Prev and Next
 * move one step and stop at the ends, then redraw and report the new Choice. Refresh hides the
 * arrow buttons at the ends and shows either the choice's override text or its localized term.
 */
using ZenveVik.Utils.I2Localization;
using I2.Loc;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.UI.Window
{
	public class UIWindowNewGameExtraSettingsOption : MonoBehaviour
	{
        [SerializeField]
        private GameObject btnPrev;

        [SerializeField]
        private GameObject btnNext;

        [SerializeField]
        private TextMeshProUGUI txtData;

        [SerializeField] 
		private List<Choice> choices = new List<Choice>();

		/// <summary>
		/// Position in choices, kept within 0..Count-1 by the guards in Prev and Next; the fallback
		/// of 0 in Setup assumes at least one choice.
		/// </summary>
		private int index;

		private Action<Choice> onChange;

		/// <summary>
		/// data is the value reported to the owner; a non-empty overrideText is shown instead of
		/// the translated term.
		/// </summary>
		[Serializable]
		public class Choice
		{
			public int data;

			public string overrideText;

			[I2LocTermsPopup]
			public string term;

			public string termParam1;
		}

		public void Setup(Action<Choice> onChange, int defaultData)
		{
			this.onChange = onChange;

			index = 0;

			for (int i = 0; i < choices.Count; i++)
			{
				// The first matching entry wins when several share a data value.
				if (choices[i].data == defaultData)
				{
					index = i;
					break;
				}
			}

			Refresh();
		}

		private void Refresh()
		{
			if (index == 0)
			{
				btnPrev.SetActive(false);
			}
			else
			{
				btnPrev.SetActive(true);
			}

			// With a single choice the index is both 0 and Count-1, so both buttons are hidden.
			if (index == choices.Count-1)
			{
				btnNext.SetActive(false);
			}
			else
			{
				btnNext.SetActive(true);
			}			

			Choice choice = choices[index];

			if (!string.IsNullOrEmpty(choice.overrideText))
			{
				txtData.text = choice.overrideText;
			}
			else
			{
				txtData.text = I2LocalizationManager.TranslateAndFormat(choice.term, choice.termParam1);
			}

		}

		public void Prev()
		{
			if (index == 0)
				return;

			index--;
			Refresh();

			// Called after Refresh so the display is already updated when the owner reacts; a
			// stepper without a callback still works.
			if (onChange != null)
				onChange(choices[index]);
		}

		public void Next()
		{
			if (index == choices.Count - 1)
				return;
			
			index++;
			Refresh();

			if (onChange != null)
				onChange(choices[index]);
		}
	}
}
