/*
 * Exposes an update event passing one float to each subscriber.
 */
using System;

namespace ZenveVik.Inputs
{
	public interface IInputTickable
	{
		event Action<float> OnUpdate;
	}
}
