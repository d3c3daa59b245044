using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.Interfaces.Triggers;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Scene binding between a node placed in the level and the entity that drives it. The entity,
	/// with its data asset, is set in the inspector; setup binds it to the node found under this
	/// object.
	/// </summary>
	public abstract class EntityDataMb<T, U> : SerializedMonoBehaviour, ISetupable where T : Component where U : class, IEntity
	{
		[OdinSerialize]
		[BoxGroup("Entity", true, false, 0)]
		[HideLabel]
		public U entity;

		void ISetupable.Setup()
		{
			T node = gameObject.GetComponentInChildren<T>(true);
			// Without a child node or an entity, setup is silently skipped.
			if (node == null || entity == null)
			{
				return;
			}

			entity.Setup(node.gameObject);
		}

		GameObject ISetupable.gameObject => base.gameObject;
	}
}
