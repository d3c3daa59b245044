using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// A game entity described by a data asset and bound to a node in the scene. RefData is the
	/// shared asset, the one saves keep; the entity builds its own working copy from it when it is
	/// bound to its node.
	/// </summary>
	public interface IEntity
	{
		EntityDataBase RefData { get; set; }

		EntityDataBase.TYPE GetEntityType();

		bool IsTroop();

		/// <summary>
		/// Null until the entity is bound to a node.
		/// </summary>
		INode GetNode();

		/// <summary>
		/// Instantiates the prefab of the data asset at the position and binds the entity to the node
		/// found on it.
		/// </summary>
		GameObject Spawn(Vector3 position);

		/// <summary>
		/// Binds the entity to the node found on the object or its children.
		/// </summary>
		void Setup(GameObject gameObject);
	}
}
