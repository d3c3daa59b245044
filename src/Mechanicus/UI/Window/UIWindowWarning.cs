/*
 * Confirmation popup with a title, a message and two callbacks. Setup fills in the texts and
 * stores the actions, and each button invokes one of them. The warning context layer is added on
 * open and removed on close. Neither button hides the window itself.
 */
using System;
using System.Collections;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.UI.Window
{
	public class UIWindowWarning : UIWindow
	{
		[SerializeField] private TMPro.TextMeshProUGUI txtTitle;
		[SerializeField] private TMPro.TextMeshProUGUI txtMessage;

		private Action onCancel;
		private Action onValidate;

		/// <summary>
		/// Each call replaces the callbacks from an earlier Setup. A null callback makes its button
		/// do nothing.
		/// </summary>
		public void Setup(string title, string message, Action onCancel, Action onValidate)
        {
			this.txtTitle.text = title;
			this.txtMessage.text = message;
			this.onCancel = onCancel;
			this.onValidate = onValidate;
        }

		protected override void BeforeOpen()
		{
			GameContextSystem.AddLayer(GameContext<GameContextWarning>.Instance, GameContextSystem.INDEX.MAIN);
		}

		protected override void AfterOpen()
		{
		}

		protected override IEnumerator BeforeClose()
		{
			GameContextSystem.RemoveLayer(GameContext<GameContextWarning>.Instance, true);
			yield break;
		}

		protected override void AfterClose()
		{
		}

		public void BtnCancel()
		{
			if (onCancel != null)
            {
				onCancel();
            }
		}

		public void BtnValidate()
		{
			if (onValidate != null) 
			{
				onValidate();
			}
		}
	}
}
