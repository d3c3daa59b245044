using System.Collections.Generic;

namespace ZenveVik.PathFinding
{
	/// <summary>
	/// Constraints and footprints for the searches over grid cells. As for every BFS constraint,
	/// a constraint that answers true rejects the cell.
	/// </summary>
	public static class BFSGridNodeUtils
	{
		/// <summary>
		/// Rejects the cells units cannot stand on.
		/// </summary>
		public static bool ConstraintWalkable(GridNode node)
		{
			return node == null || !node.Walkable;
		}

		/// <summary>
		/// The cells a unit of the size covers with the anchor as its bottom-left cell, towards the
		/// top and the right. Cells beyond the edge of the grid are missing from the list, so a
		/// full footprint has size x size cells.
		/// </summary>
		public static List<GridNode> GetFootprint(GridNode anchor, int size)
		{
			List<GridNode> footprint = new List<GridNode>();
			if (anchor == null)
			{
				return footprint;
			}

			size = size < 1 ? 1 : size;
			GridNode rowStart = anchor;
			for (int row = 0; row < size && rowStart != null; row++)
			{
				GridNode current = rowStart;
				for (int column = 0; column < size && current != null; column++)
				{
					footprint.Add(current);
					current = current.GetRawNode(GridConfigSquare.right);
				}
				rowStart = rowStart.GetRawNode(GridConfigSquare.top);
			}
			return footprint;
		}
	}
}
