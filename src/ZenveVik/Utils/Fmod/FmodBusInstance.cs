using DG.Tweening;
using FMOD.Studio;
using FMODUnity;

namespace ZenveVik.Utils.Fmod
{
	/// <summary>
	/// A mixer bus by path, whose volume is set at once or over a fade (in seconds).
	/// </summary>
	public class FmodBusInstance
	{
		public Bus bus;

		public FmodBusInstance(string path)
		{
			bus = RuntimeManager.GetBus(path);
		}

		public void SetVolume(float volume, float duration)
		{
			// A fade still running gives way to the new volume.
			DOTween.Kill(this);

			if (duration > 0f)
			{
				DOTween.To(GetVolume, value => bus.setVolume(value), volume, duration)
					.SetEase(Ease.Linear)
					.SetId(this);
			}
			else
			{
				bus.setVolume(volume);
			}
		}

		private float GetVolume()
		{
			float volume;
			float finalVolume;
			bus.getVolume(out volume, out finalVolume);
			return volume;
		}
	}
}
