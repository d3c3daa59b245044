using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Turn order bar of the battle: the turn being played, then those still to come in this full
	/// turn, then the mark closing it. Before the first turn (during deployment) it lists the whole
	/// order. Refresh reads the turn manager of the battle again.
	/// </summary>
	public class UITurnEntities : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private UITurnEntityInfo prefabTurnEntityInfo;

		[SerializeField]
		private Transform container;

		private readonly List<UITurnEntityInfo> infos = new List<UITurnEntityInfo>();

		public void Initialize()
		{
			Clear();
		}

		public void Show()
		{
			gameObject.SetActive(true);
			Refresh();
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void Refresh()
		{
			List<ITurnEntity> entities = GetDisplayedEntities();
			ITurnEntity current = BattleManager.TurnManager != null ? BattleManager.TurnManager.GetCurrentTurnEntity() : null;

			for (int i = 0; i < entities.Count; i++)
			{
				UITurnEntityInfo info = GetInfo(i);
				if (info == null)
				{
					break;
				}
				info.Populate(entities[i], entities[i] == current);
			}

			// The entries left over from a longer order are removed.
			for (int i = infos.Count - 1; i >= entities.Count; i--)
			{
				if (infos[i] != null)
				{
					Destroy(infos[i].gameObject);
				}
				infos.RemoveAt(i);
			}
		}

		/// <summary>
		/// The first entry of a unit shown in the bar, or null when none is shown.
		/// </summary>
		public UITurnEntityInfo GetFirstTurnEnity()
		{
			if (!gameObject.activeInHierarchy)
			{
				return null;
			}

			foreach (UITurnEntityInfo info in infos)
			{
				if (info != null && info.gameObject.activeSelf && info.NodeControllable != null)
				{
					return info;
				}
			}
			return null;
		}

		private static List<ITurnEntity> GetDisplayedEntities()
		{
			List<ITurnEntity> entities = new List<ITurnEntity>();
			TurnManager turnManager = BattleManager.TurnManager;
			if (turnManager == null)
			{
				return entities;
			}

			ITurnEntity current = turnManager.GetCurrentTurnEntity();
			if (current == null)
			{
				foreach (ITurnEntity turnEntity in turnManager.GetTurnEntities())
				{
					if (!turnManager.IsEndTurn(turnEntity))
					{
						entities.Add(turnEntity);
					}
				}
			}
			else
			{
				if (!turnManager.IsEndTurn(current))
				{
					entities.Add(current);
				}
				entities.AddRange(turnManager.GetNextTurnEntities());
			}

			entities.Add(turnManager.GetTurnEntityEndTurn());
			return entities;
		}

		private UITurnEntityInfo GetInfo(int index)
		{
			if (index < infos.Count && infos[index] != null)
			{
				return infos[index];
			}

			if (prefabTurnEntityInfo == null)
			{
				return null;
			}

			UITurnEntityInfo info = Instantiate(prefabTurnEntityInfo, container != null ? container : transform);
			if (index < infos.Count)
			{
				infos[index] = info;
			}
			else
			{
				infos.Add(info);
			}
			return info;
		}

		private void Clear()
		{
			foreach (UITurnEntityInfo info in infos)
			{
				if (info != null)
				{
					Destroy(info.gameObject);
				}
			}
			infos.Clear();
		}
	}
}
