using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Door event between two rooms, given by their map positions.
	/// </summary>
	public interface INodeDungeonEventDoor : INodeDungeonEvent
	{
		void Setup(Vector2 room1, Vector2 room2);

		Vector2 GetRoom1();

		Vector2 GetRoom2();
	}
}
