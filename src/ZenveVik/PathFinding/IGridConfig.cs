/*
 * Grid layout for pathfinding: allowed neighbour directions, direction lookup between two points,
 * node size and index resolution.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.PathFinding {

	public interface IGridConfig {

		IEnumerable<IGridNodeDirection> GetAvailableDirection();

		IGridNodeDirection GetDirection(Vector3 from, Vector3 to);

		Vector3 GetNodeSize();

		int GetIndexResolution();
	}
}
