using System;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox
{
	/// <summary>
	/// A buff shown in the turn order, placed by initiative like a unit's turn: its turns left run
	/// down each time the entry is played. The unit is saved by the guid of its scene object and
	/// the buff by its guid and instance number, both found again after a load.
	/// </summary>
	[Serializable]
	public class TurnEntityTimelineBuff : ITurnEntity
	{
		[SerializeField]
		private Guid nodeGuid;

		[SerializeField]
		private Guid buffGuid;

		[SerializeField]
		private int buffInstanceNumber;

		[SerializeField]
		private int initiative;

		[SerializeField]
		private int nbTurn;

		[NonSerialized]
		private INodeBuffable nodeBuffable;

		[NonSerialized]
		private Buff buff;

		public TurnEntityTimelineBuff()
		{
		}

		public TurnEntityTimelineBuff(INodeBuffable nodeBuffable, Buff buff, int initiative, int nbTurn)
		{
			this.nodeBuffable = nodeBuffable;
			this.buff = buff;
			this.initiative = initiative;
			this.nbTurn = nbTurn;

			if (nodeBuffable != null && nodeBuffable.Get() != null && nodeBuffable.Get().UniqueId != null)
			{
				nodeGuid = nodeBuffable.Get().UniqueId.GetGuid();
			}

			if (buff != null)
			{
				buffGuid = buff.GetGuid();
				buffInstanceNumber = buff.instanceNumber;
			}
		}

		public INodeBuffable NodeBuffable
		{
			get
			{
				if (nodeBuffable == null)
				{
					Load();
				}

				return nodeBuffable;
			}
		}

		/// <summary>
		/// The buff instance on the unit, or null once it was removed.
		/// </summary>
		public Buff Buff
		{
			get
			{
				if (buff == null)
				{
					Load();
				}

				return buff;
			}
		}

		/// <summary>
		/// A buff entry keeps its place: it is never pushed back.
		/// </summary>
		public bool IsDelayed
		{
			get { return false; }
		}

		public int GetInitiative(int defaultInitiative = 0)
		{
			return initiative;
		}

		/// <summary>
		/// One turn less; true once none is left and the entry can leave the turn order.
		/// </summary>
		public bool DecreaseTurn()
		{
			if (nbTurn > 0)
			{
				nbTurn--;
			}

			return nbTurn <= 0;
		}

		/// <summary>
		/// Finds the unit and its buff again from their guids; false when either is gone.
		/// </summary>
		public bool Load()
		{
			if (nodeBuffable == null && nodeGuid != Guid.Empty)
			{
				foreach (INodeBuffable candidate in Search.INodeBuffables.GetAll())
				{
					Node node = candidate.Get();
					if (node != null && node.UniqueId != null && node.UniqueId.GetGuid() == nodeGuid)
					{
						nodeBuffable = candidate;
						break;
					}
				}
			}

			if (buff == null && nodeBuffable != null && nodeBuffable.GetBuffs() != null)
			{
				foreach (Buff candidate in nodeBuffable.GetBuffs().Gets())
				{
					if (candidate != null && candidate.GetGuid() == buffGuid && candidate.instanceNumber == buffInstanceNumber)
					{
						buff = candidate;
						break;
					}
				}
			}

			return nodeBuffable != null && buff != null;
		}

		public override string ToString()
		{
			return "TurnEntityTimelineBuff(" + (buff != null ? buff.GetType().Name : buffGuid.ToString()) + " initiative: " + initiative + " turns: " + nbTurn + ")";
		}
	}
}
