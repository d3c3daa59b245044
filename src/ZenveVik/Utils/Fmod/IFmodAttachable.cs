using System;
using UnityEngine;

namespace ZenveVik.Utils.Fmod
{
	/// <summary>
	/// Something a sound is attached to: it ticks the sound once a frame, and the sound follows its
	/// position.
	/// </summary>
	public interface IFmodAttachable
	{
		event Action<float> OnUpdate;

		Vector3 GetPosition();
	}
}
