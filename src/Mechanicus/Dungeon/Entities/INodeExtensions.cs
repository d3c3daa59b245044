/*
 * Answers what kind of board node something is, and which cells ring it. Faction checks go through
 * the INodePlayer side and its player's faction. Troop and entity-type checks go through
 * GetEntity, which asks INodePlayable before INodeSaveable. The outline methods gather the covered
 * cells into a set, then walk each covered cell's side neighbours, and its corner neighbours too
 * when asked. Only neighbours outside the set are kept, each once, in the order they are met. A
 * missing node, player, faction or entity gives false or an empty list.
 */
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// What a node is, read from its side and its entity, and the cells around it. A node
	/// without an entity is neither a troop nor a techpriest.
	/// </summary>
	public static class INodeExtensions
	{
		public static bool IsMechanicus(this INode node)
		{
			return IsFaction(node, Faction.TYPE.MECHANICUS);
		}

		public static bool IsXenarite(this INode node)
		{
			return IsFaction(node, Faction.TYPE.XENARITE);
		}

		public static bool IsTroop(this INode node)
		{
			IEntity entity = GetEntity(node);
			return entity != null && entity.IsTroop();
		}

		public static bool IsTechpriest(this INode node)
		{
			return IsEntityType(node, EntityDataBase.TYPE.TECHPRIEST);
		}

		public static bool IsXenariteBoss(this INode node)
		{
			return IsEntityType(node, EntityDataBase.TYPE.XENARITE_BOSS);
		}

		public static bool IsXenariteTechpriest(this INode node)
		{
			return IsEntityType(node, EntityDataBase.TYPE.XENARITE_TECHPRIEST);
		}

		/// <summary>
		/// The cells that touch the cells the node covers, outside them. Without corners, only
		/// the cells beside a side count.
		/// </summary>
		public static List<GridNode> GetOutlineGridNodes(this INode node, bool withCorners = false)
		{
			// A null node gives an empty list instead of throwing, so callers can loop over the
			// result directly.
			if (node == null)
			{
				return new List<GridNode>();
			}

			return GetOutline(node.GetGridNodes(), withCorners);
		}

		/// <summary>
		/// The outline the node would have if it stood on the grid node.
		/// </summary>
		public static List<GridNode> GetOutlineGridNodes(this INode node, GridNode gridNode, bool withCorners = false)
		{
			if (node == null || gridNode == null)
			{
				return new List<GridNode>();
			}

			return GetOutline(node.GetGridNodes(gridNode), withCorners);
		}

		private static List<GridNode> GetOutline(IEnumerable<GridNode> cells, bool withCorners)
		{
			List<GridNode> outline = new List<GridNode>();
			if (cells == null)
			{
				return outline;
			}

			// Null cells are dropped here, and a neighbour that is itself covered is never part of
			// the outline.
			HashSet<GridNode> covered = new HashSet<GridNode>();
			foreach (GridNode cell in cells)
			{
				if (cell != null)
				{
					covered.Add(cell);
				}
			}

			// Both arrays run clockwise from the top. For each covered cell the sides are added
			// first, then the corners.
			IGridNodeDirection[] sides = { GridConfigSquare.top, GridConfigSquare.right, GridConfigSquare.bottom, GridConfigSquare.left };
			IGridNodeDirection[] corners = { GridConfigSquare.topRight, GridConfigSquare.bottomRight, GridConfigSquare.bottomLeft, GridConfigSquare.topLeft };
			HashSet<GridNode> found = new HashSet<GridNode>();
			foreach (GridNode cell in covered)
			{
				AddOutline(cell, sides, covered, found, outline);
				if (withCorners)
				{
					AddOutline(cell, corners, covered, found, outline);
				}
			}

			return outline;
		}

		private static void AddOutline(GridNode cell, IGridNodeDirection[] directions, HashSet<GridNode> covered, HashSet<GridNode> found, List<GridNode> outline)
		{
			foreach (IGridNodeDirection direction in directions)
			{
				GridNode next = cell.GetRawNode(direction);
				// found.Add is false for a cell already listed, so a neighbour shared by two
				// covered cells appears once. A 2x2 node has 8 side neighbours, and 12 with
				// corners, since its inner diagonals are covered.
				if (next != null && !covered.Contains(next) && found.Add(next))
				{
					outline.Add(next);
				}
			}
		}

		private static bool IsFaction(INode node, Faction.TYPE faction)
		{
			// A node with no side belongs to no faction, even if it has an entity.
			INodePlayer nodePlayer = node as INodePlayer;
			if (nodePlayer == null)
			{
				return false;
			}

			Player player = nodePlayer.GetPlayer();
			return player != null && player.Faction != null && player.Faction.type == faction;
		}

		private static bool IsEntityType(INode node, EntityDataBase.TYPE type)
		{
			IEntity entity = GetEntity(node);
			return entity != null && entity.GetEntityType() == type;
		}

		private static IEntity GetEntity(INode node)
		{
			// A unit may be both playable and saveable; the playable answer is taken first.
			INodePlayable nodePlayable = node as INodePlayable;
			if (nodePlayable != null)
			{
				return nodePlayable.GetEntity();
			}

			INodeSaveable nodeSaveable = node as INodeSaveable;
			return nodeSaveable != null ? nodeSaveable.GetEntity() : null;
		}
	}
}
