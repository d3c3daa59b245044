using UnityEngine;

namespace ZenveVik.Utils
{
	public static class AnimatorExtensions
	{
		/// <summary>
		/// Whether the animator's controller has a parameter (or trigger) of that name.
		/// </summary>
		public static bool HasParameter(this Animator animator, string name)
		{
			foreach (AnimatorControllerParameter parameter in animator.parameters)
			{
				if (parameter.name == name)
					return true;
			}
			return false;
		}
	}
}
