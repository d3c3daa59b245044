/*
 * Plays an FMOD event once whenever a UiButton enters a state. The data class stores the event
 * path picked in the inspector for each state. The effect looks up that state's entry and fires it
 * as a one-shot.
 */
using FMODUnity;
using UnityEngine;

namespace Mechanicus.UI
{
	using Mechanicus;

	/// <summary>
	/// HideLabel draws the event field inline, without a foldout label, in the Odin inspector.
	/// </summary>
	[System.Serializable, Sirenix.OdinInspector.HideLabel] 
	public class UiButtonEffectDataFmod : ZenveVik.GameSystems.Ui.UiButtonEffectData
	{
        // --------------------------------------------------------------------

        [Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef] 
		public string eventName;
	}

	/// <summary>
	/// Only Begin produces sound. End does nothing, because a one-shot needs no stopping when the
	/// state is left.
	/// </summary>
	public class UiButtonEffectFmod : ZenveVik.GameSystems.Ui.UiButtonEffect<UiButtonEffectDataFmod>
	{
		// --------------------------------------------------------------------

		protected override void Preview(ZenveVik.GameSystems.Ui.UiButton.STATE state)
		{
			// Previewing a state plays the same sound that entering it would.
			Begin(state);
		}

		// --------------------------------------------------------------------

		protected override void Begin(ZenveVik.GameSystems.Ui.UiButton.STATE state)
		{
			UiButtonEffectDataFmod beginData = GetButtonUpdate(state);
			// The event plays on this button's GameObject.
			base.gameObject.SafePlayOneShot(beginData.eventName);
		}

		// --------------------------------------------------------------------

		protected override void End(ZenveVik.GameSystems.Ui.UiButton.STATE state)
		{
			
		}
	}
}
