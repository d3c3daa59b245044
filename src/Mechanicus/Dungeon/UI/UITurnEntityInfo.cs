using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// One entry of the turn order bar: the portrait of the unit whose turn it is, with marks for
	/// the turn being played and for a delayed turn, or the mark closing the full turn. Pointing at
	/// it, or selecting it with the gamepad, reports its entry to the input events.
	/// </summary>
	public class UITurnEntityInfo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		[SerializeField]
		private Image portrait;

		[SerializeField]
		private GameObject currentMark;

		[SerializeField]
		private GameObject delayedMark;

		[SerializeField]
		private GameObject endTurnMark;

		/// <summary>
		/// What the gamepad selects to point at this entry.
		/// </summary>
		public GameObject btnGamepad;

		private ITurnEntity turnEntity;

		/// <summary>
		/// The unit of the entry; null for the end of the turn and the timed buffs.
		/// </summary>
		public INodeControllable NodeControllable
		{
			get
			{
				TurnEntityControllable controllable = turnEntity as TurnEntityControllable;
				return controllable != null ? controllable.NodeControllable : null;
			}
		}

		public void Populate(ITurnEntity turnEntity, bool isCurrent)
		{
			this.turnEntity = turnEntity;

			INodeControllable nodeControllable = NodeControllable;
			if (portrait != null)
			{
				portrait.gameObject.SetActive(nodeControllable != null);
				if (nodeControllable != null)
				{
					portrait.sprite = nodeControllable.GetAvatarNormal();
					portrait.material = nodeControllable.GetAvatarMaterial();
				}
			}

			if (currentMark != null)
			{
				currentMark.SetActive(isCurrent);
			}
			if (delayedMark != null)
			{
				delayedMark.SetActive(turnEntity != null && turnEntity.IsDelayed);
			}
			if (endTurnMark != null)
			{
				endTurnMark.SetActive(turnEntity != null && nodeControllable == null);
			}

			gameObject.SetActive(true);
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			Enter();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			Exit();
		}

		public void OnSelect(BaseEventData eventData)
		{
			Enter();
		}

		public void OnDeselect(BaseEventData eventData)
		{
			Exit();
		}

		private void Enter()
		{
			if (turnEntity != null)
			{
				InputEvents.OnTimelineTurnEntityPointerEnter.Dispatch(turnEntity);
			}
		}

		private void Exit()
		{
			if (turnEntity != null)
			{
				InputEvents.OnTimelineTurnEntityPointerExit.Dispatch(turnEntity);
			}
		}
	}
}
