/*
 * Renderer contract: bind once to a NodeRenderer3D, then refresh on demand.
 */
using UnityEngine;

namespace ZenveVik.Engine3D
{
	public interface INodeRenderer3D {

		void Initialize(NodeRenderer3D nodeRenderer);

		void UpdateRenderer();
	}
}
