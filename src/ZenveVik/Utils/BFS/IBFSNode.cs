/*
 * A node a breadth-first search reaches, with its position and connected nodes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Utils.BFS
{
	public interface IBFSNode<T>
	{
		Vector3 GetPosition();

		HashSet<T> GetBFSConnectedNodes();
	}
}
