/*
 * Contract letting an object report whether it currently blocks field of view.
 */
using UnityEngine;


namespace ZenveVik.FOV
{
	public interface IFOVObstacle
	{
		bool IsBlockingFOV();
	}
}
