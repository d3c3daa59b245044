/*
 * Shape data that ShapeRenderer.CreateShape passes to the shape type's constructor.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
	public interface IShape
	{
		Vector3 GetOffset();
	}
}
