using DG.Tweening;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace ZenveVik.Utils.Fmod
{
	/// <summary>
	/// One instance of an event, made at once and reused: Start and Stop may be called again and
	/// again, each with a fade of its own (in seconds, 0 for none).
	/// </summary>
	public class FmodEventInstance
	{
		public EventInstance eventInstance;

		private readonly IFmodAttachable attachable;

		public FmodEventInstance(string path)
		{
			eventInstance = RuntimeManager.CreateInstance(path);
		}

		/// <summary>
		/// The sound is placed where the attachable is and follows it on each of its ticks.
		/// </summary>
		public FmodEventInstance(string path, IFmodAttachable attachable) : this(path)
		{
			this.attachable = attachable;
			if (attachable != null)
			{
				Follow(0f);
				attachable.OnUpdate += Follow;
			}
		}

		public void Start(float fadeIn = 0f)
		{
			// A fade still running (a stop on its way) no longer applies.
			DOTween.Kill(this);

			if (fadeIn > 0f)
			{
				eventInstance.setVolume(0f);
				eventInstance.start();
				FadeVolume(1f, fadeIn);
			}
			else
			{
				eventInstance.setVolume(1f);
				eventInstance.start();
			}
		}

		public void Stop(float fadeOut = 0f)
		{
			DOTween.Kill(this);

			if (fadeOut > 0f && IsPlaying())
			{
				FadeVolume(0f, fadeOut).OnComplete(() => eventInstance.stop(STOP_MODE.IMMEDIATE));
			}
			else
			{
				eventInstance.stop(STOP_MODE.ALLOWFADEOUT);
			}
		}

		/// <summary>
		/// True from Start until the event is stopped, fade-out included.
		/// </summary>
		public bool IsPlaying()
		{
			PLAYBACK_STATE state;
			eventInstance.getPlaybackState(out state);
			return state != PLAYBACK_STATE.STOPPED;
		}

		private Tweener FadeVolume(float volume, float duration)
		{
			return DOTween.To(GetVolume, value => eventInstance.setVolume(value), volume, duration)
				.SetEase(Ease.Linear)
				.SetId(this);
		}

		private float GetVolume()
		{
			float volume;
			float finalVolume;
			eventInstance.getVolume(out volume, out finalVolume);
			return volume;
		}

		private void Follow(float deltaTime)
		{
			Vector3 position = attachable.GetPosition();
			eventInstance.set3DAttributes(new ATTRIBUTES_3D
			{
				position = new VECTOR { x = position.x, y = position.y, z = position.z },
				forward = new VECTOR { x = 0f, y = 0f, z = 1f },
				up = new VECTOR { x = 0f, y = 1f, z = 0f }
			});
		}
	}
}
