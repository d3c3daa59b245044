using System.Collections.Generic;
using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// An area of a battle room where the Mechanicus deploy their units. The area is the grid
	/// cells whose positions it lists; its grid nodes are looked up again on the battle grid by
	/// RefreshGridNode, and GetGridNodes gives them.
	/// </summary>
	public interface IAreaSpawn : INode
	{
		IEnumerable<Vector3> GetGridNodeCoordinates();

		void RefreshGridNode();

		/// <summary>
		/// Which start of the room the area belongs to, for rooms with several.
		/// </summary>
		AreaSpawnDataMb.START_POSITION GetStartPosition();

		/// <summary>
		/// Whether the area is where reinforcements arrive rather than a start of the battle.
		/// </summary>
		bool IsForReinforcement();
	}
}
