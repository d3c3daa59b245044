using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ZenveVik.FOV
{
	/// <summary>
	/// T is bound to IFOVNode, and nodes come as a HashSet, so none is listed twice.
	/// </summary>
	public interface IFOVSource<T> where T : IFOVNode
	{
		/// <summary>
		/// Provide the owner FOV source.
		/// </summary>
		IFOVOwner GetFOVOwner();

		/// <summary>
		/// Provide the FOV nodes from which the FOV will be casted from this source.
		/// </summary>
		HashSet<T> GetFOVSourceNodes();
	}
}
