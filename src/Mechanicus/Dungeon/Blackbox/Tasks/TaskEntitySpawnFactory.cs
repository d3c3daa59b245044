using System;
using System.Collections;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Utils.YieldInstruction;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Makes the unit of an entity: the prefab of its data is instantiated at the position and
	/// bound to the entity, then prepared and initialized. A unit made again from a save keeps its
	/// saved identity (the guid other saved objects find it by) and gets its saved data injected:
	/// in full, or only the values when its views are restored later by the load.
	/// </summary>
	public class TaskEntitySpawnFactory : TaskItem<IEntity>
	{
		private readonly Vector3 position;

		private readonly EntityData entityData;

		private SavedNode savedNode;

		private bool injectValuesOnly;

		private GameObject spawned;

		public TaskEntitySpawnFactory(IEntity entity, Vector3 position, EntityData entityData = null) : base(entity)
		{
			this.position = position;
			this.entityData = entityData;
		}

		/// <summary>
		/// Makes the unit again from its saved node; with valuesOnly, the saved values are written
		/// without replaying what they show (place, health bar...), which the load does later.
		/// </summary>
		public TaskEntitySpawnFactory InjectData(SavedNode savedNode, bool valuesOnly = false)
		{
			this.savedNode = savedNode;
			this.injectValuesOnly = valuesOnly;
			return this;
		}

		public override IEnumerator Execute()
		{
			if (item == null)
			{
				yield break;
			}

			spawned = item.Spawn(position);
			if (spawned == null)
			{
				yield break;
			}

			if (entityData != null)
			{
				spawned.name = entityData.GetName();
			}

			if (savedNode != null && savedNode.guid != Guid.Empty)
			{
				UniqueId uniqueId = spawned.GetComponentInChildren<UniqueId>(true);
				if (uniqueId != null)
				{
					uniqueId.OverrideGuid(savedNode.guid);
				}
			}

			// One frame lets the new objects run their start-up callbacks before they are
			// initialized.
			yield return new CustomWaitForNextFrame();
			yield return Execute(new TaskObjectInitialize(spawned));

			if (savedNode == null || savedNode.data == null)
			{
				yield break;
			}

			ISaveable saveable = item.GetNode() as ISaveable;
			if (saveable == null)
			{
				saveable = spawned.GetComponentInChildren<ISaveable>(true);
			}
			if (saveable == null)
			{
				yield break;
			}

			if (injectValuesOnly)
			{
				for (int i = 0; i < savedNode.data.Count; i++)
				{
					saveable.Inject(i, savedNode.data[i]);
				}
			}
			else
			{
				yield return Execute(new TaskInjectNodeData(saveable, savedNode));
			}
		}

		protected override string AddToStringInfo()
		{
			return "position: " + position + (savedNode != null ? " saved: " + savedNode.guid : string.Empty);
		}
	}
}
