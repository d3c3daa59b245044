using System;
using System.Collections;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Cutscenes
{
	/// <summary>
	/// Base for one clip of a cutscene sequence. The skip state below is static, so it is shared by
	/// every clip of every type argument that uses the same closed generic type.
	/// </summary>
	public abstract class SequenceClip<T> : MonoBehaviour where T : Sequence
	{
		/// <summary>
		/// Referenced to it's main sequence.
		/// </summary>
		protected T sequence;
		/// <summary>
		/// The skip panel in the UI.
		/// </summary>
		[SerializeField] private CanvasGroup skip;
		/// <summary>
		/// The skip introduction panel in the UI;
		/// </summary>
		[SerializeField] private CanvasGroup skipIntroduction;
		/// <summary>
		/// The skip introduction fill image displaying the remaining time before skip.
		/// </summary>
		[SerializeField] private UnityEngine.UI.Image skipIntroductionFill;
		/// <summary>
		/// If the clip is supposed to handle its own end. 
		/// </summary> 
		/// <remarks>
		/// You have to manage the state of the sequence when it's the case.
		/// </remarks>
		[SerializeField] private bool customEnd;
		
		/// <summary>
		/// Delegate for when the clip ends by itself.
		/// </summary>
		private Action onEnd;

		/// <summary>
		/// If the sequence clip has been initialized and is running.
		/// </summary>
		[ShowInInspector] [ReadOnly] private bool isStarted;
		
		/// <summary>
		/// Monitor if the player should be able to skip.
		/// </summary>
		private static bool canSkip;
		/// <summary>
		/// When the player has stopped hitting a key, count down to disable the skip text and panel.
		/// </summary>
		private static float skipElapsedTime;
		/// <summary>
		/// For the skip introduction.
		/// </summary>
		private static bool canSkipIntroduction = true;
		/// <summary>
		/// To know when to skip the unskippable introduction.
		/// </summary>
		private static float skipIntroductionHoldElapsedTime;

		/// <summary>
		/// Called just after the sequence was set.
		/// At this point you can't expect to own all the data
		/// since all the clips are initialized at once.
		/// </summary>
		protected abstract void OnInitialize();
		/// <summary>
		/// Called just after pressing the start button.
		/// </summary>
		protected abstract IEnumerator OnBegin();
		/// <summary>
		/// Called when the cutscene is skipped or when it ends by itself.
		/// </summary>
		protected abstract IEnumerator OnEnd();
		/// <summary>
		/// Called when the cutscene is destroyed.
		/// </summary>
		protected abstract void OnDestroyed();

		/// <summary>
		/// Called by its main controller at start.
		/// Initialized the Cutscene Clip and toggles off its panels.
		/// </summary>
		public void Initialize(T sequence)
		{
			/// Assign its controller.
			this.sequence = sequence;

			/// Disables the skip "press any key" panel.
			if (this.skip != null) this.skip.gameObject.SetActive(false);
			/// Disables the unskippable introduction panel.
			if (this.skipIntroduction != null) this.skipIntroduction.gameObject.SetActive(false);
			
			/// Call initialization from deeper classes.
			OnInitialize();
		}

		/// <summary>
		///	Call the cutscene to start.
		/// </summary>
		/// <param name="onEnd">When the cutscene begins by itself and has to end.</param>
		public IEnumerator Begin(Action onEnd)
		{
			// Stored so End can report completion to whoever started the clip, whether the clip
			// finished by itself or was skipped.
			this.onEnd = onEnd;

			// Update does nothing until this is set, so skip input is ignored before Begin runs.
			this.isStarted = true;

			/// Display the skippable panel.
			this.skip.gameObject.SetActive(true);
			// The panels are switched on but left transparent; the skip handlers fade them in only
			// when input arrives.
			this.skip.alpha = 0.0f;

			/// Display the unskippable introduction panel.
			this.skipIntroduction.gameObject.SetActive(true);
			// Begin assumes both panels are assigned. Unlike Initialize, it has no null check.
			this.skipIntroduction.alpha = 0.0f;

			/// Call every additional method from deeper classes.
			yield return this.StartCoroutine(OnBegin());

			/// Call the ending if not customized.
			if (!this.customEnd) yield return this.StartCoroutine(End());
		}

		/// <summary>
		/// Manage skip and unskippable introductions.
		/// </summary>
		private void Update()
		{
			/// Don't update if it's not started.
			if (!this.isStarted) return;
			
			// The skip check runs before the introduction check, and both run before the subclass
			// hook, every frame while started.
			ManageSkip();
			ManageSkipIntroduction();
			
			OnUpdate();
		}
		/// <summary>
		/// Manage the key and the display of the skip panel.
		/// </summary>
		protected virtual void ManageSkip()
		{
			/// Key has been pressed!
			if (!canSkip && GetAnyKey())
			{
				/// Display the skip and reset values.
				skip.DOKill();
				// DOKill first stops any fade still running, so a fade-out cannot overwrite this
				// fade-in.
				skip.DOFade(1.0f, 1f);

				// Opens a window of 3 seconds. A cancel release within it skips the clip;
				// otherwise the panel fades out.
				skipElapsedTime = 0.0f;
				canSkip = true;
			}
			/// Else increment the skip time.
			else
			{
				/// Count up to 3 just in case.
				skipElapsedTime += Time.deltaTime;

				/// Skip time has passed.
				if (skipElapsedTime > 3)
				{
					// After the window ends, canSkip is false again, so the next key press
					// restarts the window and the fade-in.
					canSkip = false;
					skip.DOKill();
					skip.DOFade(0.0f, 0.2f);
				}
				else if (GetKeyUp())
				{
					// Cleared before Skip so the next clip starts with the skip panel hidden.
					canSkip = false;
					Skip();
				}
			}
		}

		/// <summary>
		/// Counts keyboard keys, any controller button, or any nonzero value on the listed axes. It
		/// returns false while submit is held, so submit never opens the skip window.
		/// </summary>
		private bool GetAnyKey()
		{
			if (Input.anyKey)
				return true;
			if (ControllerManager.Player == null)
				return false;
			if (ControllerManager.Player.GetButton(ControllerManager.GetActionId(ControllerManager.ACTION.SUBMIT)))
				return false;
			if (ControllerManager.Player.GetAnyButton() ||
			    Mathf.Abs(ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE))) > 0 ||
			    Mathf.Abs(ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_STICK_VERTICAL))) > 0 ||
			    Mathf.Abs(ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_STICK_HORIZONTAL))) > 0 ||
			    Mathf.Abs(ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_STICK_VERTICAL))) > 0)
				return true;
			
			// With no controller player, only keyboard input counts.
			return false;
		}
		/// <summary>
		/// True on the frame that Escape or the cancel action is pressed.
		/// </summary>
		private bool GetKeyDown()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
				return true;
			if (ControllerManager.Player == null)
				return false;
			return ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL));
		}
		/// <summary>
		/// True on every frame that Escape or the cancel action is held.
		/// </summary>
		private bool GetKey()
		{
			if (Input.GetKey(KeyCode.Escape))
				return true;
			if (ControllerManager.Player == null)
				return false;
			return ControllerManager.Player.GetButton(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL));
		}
		/// <summary>
		/// True on the frame that Escape or the cancel action is released.
		/// </summary>
		private bool GetKeyUp()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
				return true;
			if (ControllerManager.Player == null)
				return false;
			return ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL));
		}
		/// <summary>
		/// Manage the key for the introduction that the player can skip by holding the cancel key.
		/// </summary>
		protected virtual void ManageSkipIntroduction()
		{
			// Once the introduction has been skipped, this never runs again for any clip, because
			// the flag is static and never reset here.
			if (!canSkipIntroduction)
				return;
			
			// A fresh press restarts the hold timer and fades in the hold prompt.
			if (this.GetKeyDown())
			{
				// The hold timer is static, so holding can carry over from one clip to the next.
				skipIntroductionHoldElapsedTime = 0.0f;
				
				skipIntroduction.DOKill();
				skipIntroduction.DOFade(1.0f, 1f);
			}

			if (GetKey())
			{
				// About 1.3 seconds of continuous hold at any frame rate ends the introduction; a
				// 60 fps hold needs about 78 frames.
				skipIntroductionHoldElapsedTime += Time.deltaTime;
				/// The key has been held long enough.
				if (skipIntroductionHoldElapsedTime >= 1.3f)
				{
					/// Ending the introduction.
					this.sequence.EndSkip();

					/// Say that you can't skip anymore ever.
					canSkipIntroduction = false;
					// Returns before the fill update, so the bar keeps its last value below 1.
					return;
				}
			}
			// Releasing before the threshold resets progress, so holds do not add up across
			// presses.
			if (this.GetKeyUp())
			{
				/// Fading out the introduction message.
				skipIntroductionHoldElapsedTime = 0.0f;

				this.skipIntroduction.DOKill();
				this.skipIntroduction.DOFade(0.0f, 0.2f);
			}

			// Fill is the hold fraction, clamped to 0..1. Example: 0.65 s / 1.3 s gives 0.5.
			if (this.skipIntroductionFill)
				this.skipIntroductionFill.fillAmount = Mathf.Clamp01(skipIntroductionHoldElapsedTime / 1.3f);
		}

		/// <summary>
		/// Per-frame hook for subclasses. It runs only while started, after the skip handling.
		/// </summary>
		protected virtual void OnUpdate()
		{}

		/// <summary>
		/// Stops OnBegin and any other coroutine on this component, so the subclass flow is cut off
		/// before End runs.
		/// </summary>
		protected virtual void Skip()
		{
			// This also stops the Begin coroutine, so its own call to End is never reached and End
			// runs only once.
			this.StopAllCoroutines();

			// End runs even when customEnd is set, so a skip always ends the clip.
			this.StartCoroutine(End());
		}

		/// <summary>
		/// Ends the cutscene.
		/// </summary>
		protected IEnumerator End()
		{
			// Hides the skip prompt at once so it does not stay on screen during OnEnd.
			this.skip.DOKill();
			this.skip.DOFade(0.0f, 0.2f);

			// Cleared before OnEnd so no skip input is handled while the ending plays.
			this.isStarted = false;
			
			// onEnd is invoked only after the subclass ending coroutine finishes.
			yield return this.StartCoroutine(OnEnd());
			
			// onEnd is null if Begin was never called.
			this.onEnd?.Invoke();
		}

		/// <summary>
		/// Forwards Unity's destroy callback to the abstract hook so every subclass must handle
		/// teardown.
		/// </summary>
		private void OnDestroy()
		{
			this.OnDestroyed();
		}
	}
}
