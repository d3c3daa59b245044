using System;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox
{
	/// <summary>
	/// The turn of one unit in the battle's turn order. The unit is saved by the guid of its scene
	/// object and found again among the units in play once they all exist after a load.
	/// </summary>
	[Serializable]
	public class TurnEntityControllable : ITurnEntity
	{
		[SerializeField]
		protected Guid nodeGuid;

		[SerializeField]
		protected int initiative;

		[SerializeField]
		protected bool isDelayed;

		[NonSerialized]
		private INodeControllable nodeControllable;

		public TurnEntityControllable()
		{
		}

		public TurnEntityControllable(INodeControllable nodeControllable, int initiative)
		{
			this.initiative = initiative;
			SetNodeControllable(nodeControllable);
		}

		/// <summary>
		/// The unit playing this turn; after a load it is looked up by its guid on first use.
		/// </summary>
		public INodeControllable NodeControllable
		{
			get
			{
				if (nodeControllable == null)
				{
					Load();
				}

				return nodeControllable;
			}
		}

		public bool IsDelayed
		{
			get { return isDelayed; }
		}

		public void SetDelayed(bool value)
		{
			isDelayed = value;
		}

		/// <summary>
		/// The unit's own initiative; defaultInitiative is not used.
		/// </summary>
		public int GetInitiative(int defaultInitiative = 0)
		{
			return initiative;
		}

		public void SetInitiative(int value)
		{
			initiative = value;
		}

		public Guid GetNodeGuid()
		{
			return nodeGuid;
		}

		public void SetNodeControllable(INodeControllable value)
		{
			nodeControllable = value;
			nodeGuid = Guid.Empty;
			if (value != null && value.Get() != null && value.Get().UniqueId != null)
			{
				nodeGuid = value.Get().UniqueId.GetGuid();
			}
		}

		/// <summary>
		/// Finds the unit with the saved guid among the units in play; false when none has it.
		/// </summary>
		public virtual bool Load()
		{
			if (nodeGuid == Guid.Empty)
			{
				return nodeControllable != null;
			}

			foreach (INodeControllable candidate in Search.INodeControllables.GetAll())
			{
				Node node = candidate.Get();
				if (node != null && node.UniqueId != null && node.UniqueId.GetGuid() == nodeGuid)
				{
					nodeControllable = candidate;
					return true;
				}
			}

			return false;
		}

		public override string ToString()
		{
			return GetType().Name + "(" + (nodeControllable != null ? nodeControllable.GetName() : nodeGuid.ToString()) + " initiative: " + initiative + (isDelayed ? " delayed" : "") + ")";
		}
	}
}
