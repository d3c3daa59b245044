/*
 * Shows one window at a time from a container and dims the screen behind it with two blocker
 * overlays. Initialize registers and hides every UIWindow below the container, inactive ones
 * included. Open and Close both stop the container's coroutines and start a new one. That
 * coroutine waits for end of frame and closes the current window. It then opens the new window, or
 * runs the close callback. The foreground blocker is up only while a window animates; the
 * background blocker stays up while a window is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
	[Serializable]
	public class UIWindowManager
    {
		[SerializeField] private UIWindowContainer windowContainer;
		[SerializeField] private GameObject backgroundUiBlocker;
		[SerializeField] private GameObject foregroundUiBlocker;

		private UIWindow current;

		private List<UIWindow> windows = new List<UIWindow>();

		private Action onClose;

		public void Initialize(Action onClose = null)
		{
			// Both blockers start hidden: the background one fades out and the foreground one
			// switches off at once.
			UiBlockerSetActive(backgroundUiBlocker, false, true);
			UiBlockerSetActive(foregroundUiBlocker, false, false);

			// Without a container, no windows are registered and the close callback is not stored.
			if (windowContainer == null) { return; }
			foreach (UIWindow window in windowContainer.GetComponentsInChildren<UIWindow>(true))
            {
                AddWindow(window);
                window.Initialize();
            }

			this.onClose = onClose;
        }

        private void AddWindow(UIWindow window)
        {
            this.windows.Add(window);
        } 

		/// <summary>
		/// Linear search; returns the first registered window assignable to T, or null if none
		/// matches.
		/// </summary>
		public T GetWindow<T>() where T : UIWindow
		{
			foreach (UIWindow window in windows)
            {
                T w = window as T;
                if (w != null)
                {
                    return w;
                }
            }
			return null;
		}

		public T Open<T>() where T : UIWindow
        {
            ControllerManager.ControllerHelper.ClearHelper();
            return (Open(this.GetWindow<T>()) as T);
		}

		public UIWindow Open(UIWindow window)
        {
			// Stopping the container's coroutines drops any open or close still in progress, so
			// only the latest request runs to the end.
			windowContainer.StopAllCoroutines();
			windowContainer.StartCoroutine(CrtOpen(window));
			return window;
        }

		private IEnumerator CrtOpen(UIWindow window)
        {
			yield return new WaitForEndOfFrame();
			if (current != null)
            {
				yield return windowContainer.StartCoroutine(CrtClose());
			}
			else
            {
				NoCrtClose();
			}

			// A null window, for example when GetWindow finds no match, just closes the current
			// one and leaves the blockers off.
			if (window != null)
			{
				current = window;
				UiBlockerSetActive(backgroundUiBlocker, true, true);
				UiBlockerSetActive(foregroundUiBlocker, true, false);
				yield return windowContainer.StartCoroutine(current.Open());
				UiBlockerSetActive(foregroundUiBlocker, false, false);
			}
        }

		public void Close()
        {
			this.windowContainer.StopAllCoroutines();
			this.windowContainer.StartCoroutine(this.CtrManualClose());
        }

		private IEnumerator CtrManualClose()
		{
			yield return new WaitForEndOfFrame();
			if (current != null)
			{
				yield return windowContainer.StartCoroutine(CrtClose());
			}
			else
			{
				NoCrtClose();
			}

			if (onClose != null) { onClose(); }
		}

        /// <summary>
        /// current is cleared before the close is awaited, so if this coroutine is stopped partway,
        /// a later request finds no current window.
        /// </summary>
        private IEnumerator CrtClose()
        {
            UiBlockerSetActive(foregroundUiBlocker, true, false);
            UIWindow currentWindow = current;
            current = null;
            if (currentWindow != null)
            {
                yield return this.windowContainer.StartCoroutine(currentWindow.Close());
            }
            UiBlockerSetActive(backgroundUiBlocker, false, true);
			UiBlockerSetActive(foregroundUiBlocker, false, false);
        }

		private void NoCrtClose()
        {
			this.current = null;
			UiBlockerSetActive(backgroundUiBlocker, false, true);
			UiBlockerSetActive(foregroundUiBlocker, false, false);
		}

		/// <summary>
		/// Without an Image, or with animate false, the blocker is toggled at once. Otherwise it
		/// fades to 0.72 alpha over 0.5 s. When hiding, it waits 0.2 s, fades to 0 over 0.5 s, then
		/// deactivates. DOKill cancels an earlier fade so the two cannot overlap.
		/// </summary>
		private void UiBlockerSetActive(GameObject uiBlocker, bool active, bool animate = true)
        {
			if (uiBlocker == null) { return; }
			Image blockerImage = uiBlocker.GetComponent<Image>();
			if (blockerImage == null || !animate)
            {
				uiBlocker.SetActive(active);
				return;
            }
			if (active)
            {
				uiBlocker.SetActive(true);
				blockerImage.DOKill();
				blockerImage.DOFade(0.72f, 0.5f)
					.SetEase(Ease.InSine);
			}
            else
            {
				blockerImage.DOKill();
				blockerImage.DOFade(0, 0.5f)
					.SetDelay(0.2f)
					.SetEase(Ease.InSine)
					.OnComplete(() => uiBlocker.SetActive(false));
            }
        }
    }
}
