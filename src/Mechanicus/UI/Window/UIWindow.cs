/*
 * Base for windows that open and close as coroutines. Initialize hides the window. Open sets the
 * flag and shows it between the two subclass hooks. Close waits for the subclass's BeforeClose
 * coroutine, then hides the window.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
	public abstract class UIWindow : MonoBehaviour
	{
        public Action onClose;

		protected bool isOpened;

		public virtual void Initialize()
        {
			this.gameObject.SetActive(false);
        }

		public IEnumerator Open()
        {
			this.isOpened = true;
			this.BeforeOpen();
			this.gameObject.SetActive(true);
			this.AfterOpen();
			yield break;
		}

		protected abstract void BeforeOpen();
		protected abstract void AfterOpen();

		public IEnumerator Close()
        {
			this.isOpened = false;
			yield return this.StartCoroutine(this.BeforeClose());
			this.gameObject.SetActive(false);
			this.AfterClose();

			// The callback is cleared before it runs, so a handler that sets a new onClose keeps
			// it for the next close.
			Action tmpClose = this.onClose;
			this.onClose = null;
			if (tmpClose != null) { tmpClose(); }
		}

		protected abstract IEnumerator BeforeClose();
		protected abstract void AfterClose();
	}
}
