using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node that carries other nodes under one transform, such as a platform that emerges with
	/// the units standing on it.
	/// </summary>
	public interface INodeContainer
	{
		/// <summary>
		/// The transform the carried nodes are parented to.
		/// </summary>
		Transform GetContainer();

		/// <summary>
		/// The carried nodes, whether or not they are under the container yet.
		/// </summary>
		IEnumerable<Node> GetNodes();
	}
}
