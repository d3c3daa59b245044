using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node that uses skills. Search points are the "_SEARCH_" points of its renderer that
	/// line and cone searches start from.
	/// </summary>
	public interface INodeSkillable : INodePlayer, INodeAttributable, ISkillable
	{
		/// <summary>
		/// Null when the node has no default search point.
		/// </summary>
		Transform GetDefaultSearchPoint();

		IEnumerable<Transform> GetSearchPoints();
	}
}
