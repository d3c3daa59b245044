using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Sound events of the skill: when it is selected, used, hovered and cancelled. An empty event
	/// plays nothing.
	/// </summary>
	public class SkillBehaviourSound : SkillBehaviour
	{
		[SerializeField]
		[FMODUnity.EventRef]
		private string selectionEvent;

		[SerializeField]
		[FMODUnity.EventRef]
		private string useEvent;

		[SerializeField]
		[FMODUnity.EventRef]
		private string hoverEvent;

		[SerializeField]
		[FMODUnity.EventRef]
		private string cancelEvent;

		public string GetSelectionEvent()
		{
			return selectionEvent ?? string.Empty;
		}

		public string GetUseEvent()
		{
			return useEvent ?? string.Empty;
		}

		public string GetHoverEvent()
		{
			return hoverEvent ?? string.Empty;
		}

		public string GetCancelEvent()
		{
			return cancelEvent ?? string.Empty;
		}

		protected override void Initialize()
		{
		}
	}
}
