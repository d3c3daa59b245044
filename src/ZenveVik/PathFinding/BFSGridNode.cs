using System;
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.Utils.BFS;

namespace ZenveVik.PathFinding
{
	/// <summary>
	/// Breadth-first search over the cells of a grid for a unit of a given size, from the cell it
	/// stands on. Each found cell is a place the unit's bottom-left cell can take. The cells the
	/// unit covers at its start never block it, since it leaves them when it moves.
	/// </summary>
	public class BFSGridNode : BFS<GridNode>
	{
		/// <summary>
		/// DEFAULT steps as a unit walks: a diagonal step may not cut the corner of a cell the unit
		/// could not enter. ALLAROUND spreads to the eight cells around every cell, as a radius
		/// around a place rather than a walk.
		/// </summary>
		public enum ALGO
		{
			DEFAULT,
			ALLAROUND
		}

		public ALGO algorithm = ALGO.DEFAULT;

		private readonly int size;
		private readonly bool checkFootprint;
		private readonly HashSet<GridNode> startFootprint = new HashSet<GridNode>();

		/// <param name="start">The cell the unit stands on, its bottom-left cell.</param>
		/// <param name="size">Side of the square the unit covers, in cells.</param>
		/// <param name="checkFootprint">Whether a place counts only when the whole square the unit
		/// would cover there passes the constraints; the other cells of the square are then listed
		/// with the place in the search's nodes data.</param>
		public BFSGridNode(GridNode start, int size, bool checkFootprint) : base(start)
		{
			this.size = size < 1 ? 1 : size;
			this.checkFootprint = checkFootprint;
			foreach (GridNode node in BFSGridNodeUtils.GetFootprint(start, this.size))
			{
				this.startFootprint.Add(node);
			}
		}

		/// <summary>
		/// The constraint does not apply to the cells the unit covers at its start.
		/// </summary>
		public override void AddConstraint(Func<GridNode, bool> constraint)
		{
			if (constraint == null)
			{
				return;
			}
			base.AddConstraint(node => !this.startFootprint.Contains(node) && constraint(node));
		}

		protected override void Setup()
		{
		}

		protected override HashSet<GridNode> GetConnectedNodes(GridNode node)
		{
			HashSet<GridNode> connected = new HashSet<GridNode>();
			if (node == null)
			{
				return connected;
			}

			IGridConfig config = node.GetConfig();
			if (config == null)
			{
				return connected;
			}

			foreach (IGridNodeDirection direction in config.GetAvailableDirection())
			{
				GridNode next = node.GetRawNode(direction);
				if (next == null)
				{
					continue;
				}

				if (this.algorithm == ALGO.DEFAULT && IsDiagonal(direction) && !CanCutCorner(node, direction))
				{
					continue;
				}

				connected.Add(next);
			}
			return connected;
		}

		protected override bool AdditionnalCheck(GridNode parent, GridNode node)
		{
			if (!this.checkFootprint || this.size <= 1)
			{
				return true;
			}

			List<GridNode> footprint = BFSGridNodeUtils.GetFootprint(node, this.size);
			if (footprint.Count < this.size * this.size)
			{
				return false;
			}

			foreach (GridNode cell in footprint)
			{
				if (cell != node && !IsCellFree(cell))
				{
					return false;
				}
			}
			return true;
		}

		protected override IEnumerable<GridNode> GetAdditionnalNodes(BFSData<GridNode> data)
		{
			if (!this.checkFootprint || this.size <= 1 || data == null)
			{
				yield break;
			}

			foreach (GridNode cell in BFSGridNodeUtils.GetFootprint(data.node, this.size))
			{
				if (cell != data.node)
				{
					yield return cell;
				}
			}
		}

		/// <summary>
		/// Whether the cell passes the exclusions, the allowed cells and the constraints of the
		/// search.
		/// </summary>
		private bool IsCellFree(GridNode cell)
		{
			if (cell == null || this.exceptedNodes.Contains(cell))
			{
				return false;
			}
			if (this.superNodes.Contains(cell))
			{
				return true;
			}
			if (this.allowedNodes.Count > 0 && !this.allowedNodes.Contains(cell))
			{
				return false;
			}
			foreach (Func<GridNode, bool> constraint in this.constraints)
			{
				if (constraint(cell))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A diagonal step passes only when both cells beside it are free.
		/// </summary>
		private bool CanCutCorner(GridNode node, IGridNodeDirection direction)
		{
			Vector3 offset = direction.GetOffset();
			GridNode sideX = node.GetRawNode(offset.x > 0f ? GridConfigSquare.right : GridConfigSquare.left);
			GridNode sideZ = node.GetRawNode(offset.z > 0f ? GridConfigSquare.top : GridConfigSquare.bottom);
			return IsCellFree(sideX) && IsCellFree(sideZ);
		}

		private static bool IsDiagonal(IGridNodeDirection direction)
		{
			Vector3 offset = direction.GetOffset();
			return Mathf.Abs(offset.x) > 0.01f && Mathf.Abs(offset.z) > 0.01f;
		}
	}
}
