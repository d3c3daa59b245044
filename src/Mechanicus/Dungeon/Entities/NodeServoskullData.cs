using System;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Battle state of a servoskull: its skills and equipment, the techpriest that owns it and the
	/// node it follows. Owner and followed node are saved by guid and found again on first read.
	/// </summary>
	[Serializable]
	public class NodeServoskullData : ISavedInjectable
	{
		#region Fields
		[NonSerialized]
		public Servoskull entity;

		/// <summary>
		/// The side the servoskull belongs to when it has no owner.
		/// </summary>
		public Player player;

		public AttributeModifierContainer attributes = new AttributeModifierContainer();

		public SkillContainer skills = new SkillContainer();

		public EquipmentContainer equipments = new EquipmentContainer();

		/// <summary>
		/// Place of the servoskull around the followed node.
		/// </summary>
		public int followIndex;

		[SerializeField]
		private Guid followGuid;

		[SerializeField]
		private Guid ownerGuid;

		[NonSerialized]
		private Node follow;

		[NonSerialized]
		private NodeTechpriest owner;

		[NonSerialized]
		private NodeServoskull node;
		#endregion

		#region Properties
		/// <summary>
		/// The node followed, or null when the servoskull follows nothing.
		/// </summary>
		public Node Follow
		{
			get
			{
				if (follow == null && followGuid != Guid.Empty)
				{
					INode found = SearchNodeFactory.GetNode<INode>(followGuid);
					follow = found != null ? found.Get() : null;
				}
				return follow;
			}
			set
			{
				follow = value;
				followGuid = GetGuid(value);
			}
		}

		public NodeTechpriest Owner
		{
			get
			{
				if (owner == null && ownerGuid != Guid.Empty)
				{
					owner = SearchNodeFactory.GetNode<INodeSkillable>(ownerGuid) as NodeTechpriest;
				}
				return owner;
			}
			set
			{
				owner = value;
				ownerGuid = value != null ? GetGuid(value.Get()) : Guid.Empty;
			}
		}
		#endregion

		#region ISavedInjectable
		/// <summary>
		/// Called on the loaded data with the live data as oldObj: the entity and the node are not
		/// saved and are carried over.
		/// </summary>
		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			NodeServoskullData oldData = oldObj as NodeServoskullData;
			NodeServoskullData newData = newObj as NodeServoskullData;
			if (oldData == null || newData == null)
			{
				return;
			}

			newData.entity = oldData.entity;
			newData.node = oldData.node;
			if (newData.player == null)
			{
				newData.player = oldData.player;
			}

			// The behaviours of an equipment are not saved: each loaded equipment builds them again
			// from its asset for the servoskull, keeping its saved use counts and data.
			if (newData.equipments != null)
			{
				foreach (IEquipment equipment in newData.equipments.Gets())
				{
					if (equipment != null)
					{
						equipment.Load(newData.node);
					}
				}
			}
		}
		#endregion

		#region Setup
		public void Setup(Servoskull entity)
		{
			this.entity = entity;
		}

		/// <summary>
		/// Takes the skills and equipment of the data asset and binds them to the node, and gives
		/// the servoskull its movement speed. The noosphere radius comes later, from its owner.
		/// </summary>
		public void Initialize(NodeServoskull node)
		{
			this.node = node;
			attributes = new AttributeModifierContainer();
			skills = new SkillContainer();
			equipments = new EquipmentContainer();

			ServoskullDataBase baseData = entity != null ? entity.baseData : null;
			if (baseData == null)
			{
				return;
			}

			attributes.Add(new AttributeMovementSpeed(baseData.movementSpeed));
			attributes.CacheData();

			foreach (IEquipment equipment in baseData.GetEquipments())
			{
				equipment.Initialize(node);
				equipments.Add(equipment);
			}

			foreach (ISkill skill in baseData.GetSkills())
			{
				skill.Initialize(skill.GetEquipment(), node);
				skills.Add(skill);
			}
		}
		#endregion

		#region Methods
		public void SetFollow(Node follow, int index)
		{
			Follow = follow;
			followIndex = index;
		}

		/// <summary>
		/// The equipment that defines what the servoskull does, or null.
		/// </summary>
		public IEquipment GetEquipment()
		{
			return equipments.Gets().FirstOrDefault();
		}

		private static Guid GetGuid(Node node)
		{
			if (node == null || node.UniqueId == null)
			{
				return Guid.Empty;
			}
			return node.UniqueId.GetGuid();
		}
		#endregion
	}
}
