using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node servoskulls can attach to. Each attached skull takes an index; the offset and the
	/// look-at target of that index place and turn it around the container.
	/// </summary>
	public interface INodeServoskullFollowable : INode
	{
		Transform GetContainer();

		Vector3 GetOffset(int index);

		Transform GetLookAtTarget(int index);
	}
}
