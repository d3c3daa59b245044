using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// An area of the map that reacts when a unit of one of the players it listens to enters it.
	/// The area is the grid cells whose positions it lists.
	/// </summary>
	public interface IAreaTrigger
	{
		GameObject GetGameObject();

		/// <summary>
		/// Where the trigger stands; saved, since triggers on platforms move with them.
		/// </summary>
		Vector3 Position { get; set; }

		IEnumerable<Vector3> GetGridNodeCoordinates();

		/// <summary>
		/// Whether the area is shown to the player.
		/// </summary>
		bool IsShown();

		/// <summary>
		/// An inactive trigger does not react.
		/// </summary>
		bool IsActive();
	}
}
