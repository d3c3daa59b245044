/*
 * Shows the logo screen for a set number of seconds, then fades it out and calls the end callback.
 * Escape or the controller cancel action skips the wait. Skips count only while isStarted is set:
 * Begin sets it and End clears it, so a second press during the fade is ignored.
 */
using DG.Tweening;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.Game
{
    public class GameInitializeLogo : SerializedMonoBehaviour
    {
        [SerializeField]
		private CanvasGroup container;
		[SerializeField]
		private CanvasGroup skip;
		[SerializeField]
		private float duration;

		private Action onEnd;

		[ShowInInspector]
		private bool isStarted;

		public void Initialize()
		{
			container.gameObject.SetActive(false);
			skip.gameObject.SetActive(false);
		}

		public IEnumerator Begin(Action onEnd)
		{
			this.onEnd = onEnd;
			isStarted = true;
			container.gameObject.SetActive(true);
			skip.gameObject.SetActive(true);
			// The skip prompt is shown fully opaque.
			skip.alpha = 1.0f;
			yield return new WaitForSeconds(duration);
			yield return StartCoroutine(End());
		}

		private void Update()
		{
			// Input is ignored before Begin and once End has started.
			if (!isStarted) 
            { 
                return; 
            }

            if(Input.GetKeyUp(KeyCode.Escape))
            {
                Skip();
                return;
            }
    
            // Without a controller player, only Escape can skip.
            Rewired.Player player = ControllerManager.Player;
            if(player == null)
            {
                return;
            }

			if(player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)))
			{
				Skip();
                return;
			}
		}

        private void Skip()
		{
			// Stops this component's coroutines, then starts the fade at once.
			StopAllCoroutines();
			StartCoroutine(End());
		}

		private IEnumerator End()
		{
			isStarted = false;
			// Waits for the 1-second fade to finish before calling onEnd.
			yield return container.DOFade(0f, 1.0f).WaitForCompletion();
			if(onEnd != null)
			{
				onEnd();
			}
		}
    }
}
