using System;
using System.Collections;
using DG.Tweening;
using Mechanicus.Config;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.Dungeon.UI {
	/// <summary>
	/// The loading screen: covers the game while scenes change. Every change of game state goes
	/// through GoTo.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class UILoading : MonoBehaviour {
		public static UILoading Instance { get; private set; }

		private const float DEFAULT_DURATION = 0.3f;

		private CanvasGroup canvasGroup;
		private Tweener fade;

		private void Awake() {
			Instance = this;
			canvasGroup = GetComponent<CanvasGroup>();
			canvasGroup.alpha = 0f;
		}

		private void OnDestroy() {
			if (Instance == this)
				Instance = null;
		}

		/// <summary>
		/// Fades the screen in; once it covers the game, the given routine runs.
		/// </summary>
		public void Show(float duration = DEFAULT_DURATION, Func<IEnumerator> _onCovered = null) {
			StartCoroutine(CrtShow(duration, _onCovered));
		}

		private IEnumerator CrtShow(float duration, Func<IEnumerator> onCovered) {
			yield return FadeTo(1f, duration).WaitForCompletion();
			Debug.Log("UILoading shown");
			if (onCovered != null)
				yield return StartCoroutine(onCovered());
		}

		public void Hide(float duration = DEFAULT_DURATION) {
			StartCoroutine(CrtHide(duration));
		}

		private IEnumerator CrtHide(float duration) {
			yield return FadeTo(0f, duration).WaitForCompletion();
			Debug.Log("UILoading hidden");
		}

		private Tweener FadeTo(float alpha, float duration) {
			if (fade != null)
				fade.Kill();
			fade = canvasGroup.DOFade(alpha, duration);
			return fade;
		}

		/// <summary>
		/// Covers the game, unloads the scenes of the current state, loads those of the given state
		/// and makes its main scene active. The callback runs between the unloading and the loading.
		/// The screen then hides unless the caller or the state keeps it.
		/// </summary>
		public void GoTo(GameStateConfig.State state, Action _beforeLoad = null, bool _autoHide = true) {
			Show(DEFAULT_DURATION, () => CrtGoTo(state, _beforeLoad, _autoHide));
		}

		private IEnumerator CrtGoTo(GameStateConfig.State state, Action beforeLoad, bool autoHide) {
			// The state left behind names the scenes it unloads.
			foreach (string sceneName in GameStateConfig.Current.GetUnloadScenes()) {
				if (!SceneManager.GetSceneByName(sceneName).isLoaded)
					continue;
				AsyncOperation unload = SceneManager.UnloadSceneAsync(sceneName);
				while (!unload.isDone)
					yield return null;
			}

			GameStateConfig.Current = state;
			if (beforeLoad != null)
				beforeLoad();

			foreach (string sceneName in state.GetLoadScenes()) {
				AsyncOperation load = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
				while (!load.isDone)
					yield return null;
			}
			SceneManager.SetActiveScene(SceneManager.GetSceneByName(state.GetActiveScene()));

			for (int i = 0; i < state.GetNbWaitFrameAfterLoading(); i++)
				yield return null;

			if (autoHide && state.AutomaticallyHideLoadingScreen())
				Hide();
		}
	}
}
