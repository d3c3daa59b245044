using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// One condition a node must meet to be picked, e.g. by a canticle: its kind, its side, and
	/// whether it must be alive or damaged. Empty lists accept every value.
	/// </summary>
	[Serializable]
	public class TargetSearchConstraint
	{
		public enum KIND
		{
			ANY,
			DESTROYABLE,
			BUFFABLE,
			CONTROLLABLE
		}

		[SerializeField]
		private KIND kind = KIND.ANY;

		/// <summary>
		/// Sides the node must belong to; empty accepts any side, and nodes without one.
		/// </summary>
		[SerializeField]
		private List<Faction.TYPE> factions = new List<Faction.TYPE>();

		/// <summary>
		/// Rejects destroyable nodes whose life is gone.
		/// </summary>
		[SerializeField]
		private bool mustBeAlive = true;

		/// <summary>
		/// Accepts only destroyable nodes missing some health.
		/// </summary>
		[SerializeField]
		private bool mustBeDamaged;

		public bool IsValid(INode node)
		{
			if (node == null)
			{
				return false;
			}

			switch (kind)
			{
				case KIND.DESTROYABLE:
					if (!(node is INodeDestroyable))
					{
						return false;
					}
					break;
				case KIND.BUFFABLE:
					if (!(node is INodeBuffable))
					{
						return false;
					}
					break;
				case KIND.CONTROLLABLE:
					if (!(node is INodeControllable))
					{
						return false;
					}
					break;
			}

			if (factions != null && factions.Count > 0)
			{
				INodePlayer nodePlayer = node as INodePlayer;
				if (nodePlayer == null || nodePlayer.GetPlayer() == null || nodePlayer.GetPlayer().Faction == null
					|| !factions.Contains(nodePlayer.GetPlayer().Faction.type))
				{
					return false;
				}
			}

			INodeDestroyable nodeDestroyable = node as INodeDestroyable;
			if (nodeDestroyable != null && nodeDestroyable.GetLife() != null)
			{
				if (mustBeAlive && nodeDestroyable.GetLife().IsDead())
				{
					return false;
				}

				if (mustBeDamaged && nodeDestroyable.GetLife().IsFull(Mechanicus.Data.Entities.EntityLife.TYPE.HEALTH))
				{
					return false;
				}
			}
			else if (mustBeDamaged)
			{
				return false;
			}

			return true;
		}
	}
}
