using UnityEngine;

namespace ZenveVik.Utils.Fmod
{
	/// <summary>
	/// Looks once a frame whether the music track has come to its end.
	/// </summary>
	public class FmodMusicWatcher : MonoBehaviour
	{
		private void Update()
		{
			FmodConfig.CheckMusicEnded();
		}
	}
}
