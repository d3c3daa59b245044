/*
 * Contract for renderers that can play an animation state by name.
 */
using UnityEngine;

namespace ZenveVik.Engine3D
{
	public interface INodeRenderer3DAnimable {

		void Play(string state);
	}
}
