/*
 * Whenever enabled, makes the attached camera draw with the assigned replacement shader.
 */
using UnityEngine;

namespace ZenveVik.Utils
{
	[RequireComponent(typeof(Camera))]
	public class ReplacementShader : MonoBehaviour
	{
		public Shader remplacementShader;

		private void OnEnable()
		{
			GetComponent<Camera>().SetReplacementShader(remplacementShader, string.Empty);
		}
	}
}
