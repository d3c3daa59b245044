using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// The data asset of each enemy type, used where only the type is known: mission previews and
	/// the kill report of a finished mission.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/Necrons Config")]
	public class NecronsConfig : SerializedScriptableObject
	{
		[AssetsOnly]
		public Dictionary<EntityDataBase.TYPE, EntityControllableDataBase> configs = new Dictionary<EntityDataBase.TYPE, EntityControllableDataBase>();

		/// <summary>
		/// Null for a type that has no entry.
		/// </summary>
		public EntityControllableDataBase GetConfig(EntityDataBase.TYPE type)
		{
			if (configs == null)
			{
				return null;
			}

			EntityControllableDataBase config;
			if (configs.TryGetValue(type, out config))
			{
				return config;
			}

			return null;
		}
	}
}
