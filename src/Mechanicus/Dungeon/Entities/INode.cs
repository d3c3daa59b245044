using System.Collections.Generic;
using ZenveVik.Engine3D;
using ZenveVik.PathFinding;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Anything that stands on the battle grid. Implementers route these calls to their Node
	/// component: Position and GridNode are the game-state place kept in the node data, while the
	/// transform only shows it.
	/// </summary>
	public interface INode
	{
		Node Get();

		/// <summary>
		/// The implementer's own saved data object; setting it swaps the data after a load.
		/// </summary>
		object Data { get; set; }

		Transform GetPivot();

		GridNode GridNode { get; set; }

		/// <summary>
		/// The grid nodes covered from the current anchor node.
		/// </summary>
		IEnumerable<GridNode> GetGridNodes();

		/// <summary>
		/// The grid nodes the implementer would cover if it stood on gridNode.
		/// </summary>
		IEnumerable<GridNode> GetGridNodes(GridNode gridNode);

		Vector3 Position { get; set; }

		/// <summary>
		/// Side of the square covered on the grid, in nodes: 1 for a 1x1 unit, 2 for a 2x2.
		/// </summary>
		int GetSize();

		NodeRenderer3D GetNodeRenderer();

		/// <summary>
		/// Puts the implementer back into the search containers that Despawn took it out of.
		/// </summary>
		void RefreshSearch();

		void Despawn();

		Transform GetPoint(string name);

		Vector3 GetCenterPosition();
	}
}
