using System.Collections.Generic;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Techpriest entity bound to a NodeTechpriest. data is the ark's save data of this techpriest;
	/// the node reads its portrait and statistics from it, and takes its attributes, equipment and
	/// skills, so what changes on the mission is seen by the ark data.
	/// </summary>
	public class Techpriest : EntityControllable<TechpriestDataBase, NodeTechpriest>, IEntityMechanicus, IEquipable, IAttributable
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

		public override string GetName()
		{
			if (data != null)
			{
				return data.GetName();
			}
			return baseData.firstname + " " + baseData.lastname;
		}
		#endregion

		#region IEquipable, IAttributable Implementation
		/// <summary>
		/// Null without ark data; the node then builds its own from the data asset.
		/// </summary>
		public AttributeModifierContainer GetAttributes()
		{
			return data != null ? data.GetAttributes() : null;
		}

		public IEnumerable<IEquipment> GetEquipedEquipments()
		{
			if (data == null)
			{
				yield break;
			}
			foreach (IEquipment equipment in data.GetEquipments())
			{
				yield return equipment;
			}
		}

		public IEnumerable<ISkill> GetEquipedSkills()
		{
			if (data == null)
			{
				yield break;
			}
			foreach (ISkill skill in data.GetEquipedSkills())
			{
				yield return skill;
			}
		}
		#endregion
	}
}
