/*
 * Plays the FMOD event whose path is stored in an entry's data as a one-shot on the triggering
 * button's game object whenever EventTriggered runs for that entry.
 */
using ZenveVik.GameSystems.Ui;
using FMODUnity;
using Sirenix.OdinInspector;
using UnityEngine.EventSystems;

namespace Mechanicus.UI
{
	public class UiButtonEventFmodPlayOneShot : UiButtonEvent<UiButtonEventDataFmod>
	{
		protected override void EventTriggered(UiButtonEventDataFmod data, UiButton button, UiButton.EVENT evt, BaseEventData eventData)
		{
			button.gameObject.SafePlayOneShot(data.evtName);
		}
	}

	[System.Serializable, HideLabel]
	public class UiButtonEventDataFmod : UiButtonEventData
	{
		[DrawWithUnity, EventRef]
		public string evtName;
	}
}
