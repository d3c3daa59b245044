using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Puts the platform where its state says: up at its place once it has emerged, otherwise
	/// sunk under the floor, out of sight with what it carries.
	/// </summary>
	public class TaskEmergePlatformInit : TaskItem<EmergePlatform>, ITaskInstant
	{
		/// <summary>
		/// How far under its place a platform waits to come up.
		/// </summary>
		public const float HIDDEN_DEPTH = 5f;

		public TaskEmergePlatformInit(EmergePlatform platform) : base(platform)
		{
		}

		public override IEnumerator Execute()
		{
			if (item == null)
			{
				yield break;
			}

			Vector3 position = item.data.Position;
			if (!item.data.isEmerged)
			{
				position += Vector3.down * HIDDEN_DEPTH;
			}

			AppendStep(new StepGameObjectTeleport(item.gameObject, position));
		}
	}
}
