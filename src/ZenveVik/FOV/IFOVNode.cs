using UnityEngine;


namespace ZenveVik.FOV
{
	/// <summary>
	/// Constraint type for IFOVSource; a position is all a node must expose.
	/// </summary>
	public interface IFOVNode
	{
		/// <summary>
		/// Get the FOV node position.
		/// </summary>
		Vector3 Position { get; }
	}
}
