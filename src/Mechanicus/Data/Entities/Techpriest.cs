using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Techpriest entity bound to a NodeTechpriest. data is the ark's save data of this techpriest;
	/// the node reads its portrait, statistics and customization from it.
	/// </summary>
	public class Techpriest : EntityControllable<TechpriestDataBase, NodeTechpriest>, IEntityMechanicus
	{
		#region Fields
		[System.NonSerialized]
		public TechpriestData data;
		#endregion

		#region Setup
		public Techpriest()
		{
		}

		public Techpriest(TechpriestData data)
		{
			this.data = data;
		}

		/// <summary>
		/// A techpriest restored from a save comes back with its data asset only; it gets fresh ark
		/// data built from the asset, which the saved node data then completes.
		/// </summary>
		protected override void SetupEntity()
		{
			base.SetupEntity();
			if (data == null && baseData != null)
			{
				data = EntityData.Create(baseData) as TechpriestData;
			}
		}

		protected override void SetupData()
		{
			// Hands this entity to the node's data so the node can refer back to it.
			Node.data.Setup(this);
		}
		#endregion

		#region Methods
		public override void RefreshData()
		{
			if (data != null)
			{
				data.RefreshSkillsEquipments();
			}
		}

		public NodeTechpriest GetNodeTechpriest()
		{
			return Node;
		}

		public override string GetName()
		{
			if (data != null)
			{
				return data.GetName();
			}
			return baseData.firstname + " " + baseData.lastname;
		}
		#endregion
	}
}
