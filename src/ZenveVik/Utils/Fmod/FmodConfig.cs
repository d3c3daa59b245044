using System;
using UnityEngine;

namespace ZenveVik.Utils.Fmod
{
	/// <summary>
	/// The one music track of the game: a new track replaces the one playing.
	/// </summary>
	public static class FmodConfig
	{
		private static FmodEventInstance music;
		private static Action musicEnded;
		private static FmodMusicWatcher watcher;
		private static FmodEventInstance battleMusic;

		/// <summary>
		/// The track before fades out over the same time as the new one fades in.
		/// </summary>
		public static void StartMusic(string path, float fadeIn)
		{
			PlayMusic(path, fadeIn, null);
		}

		/// <summary>
		/// onEnded runs once, when the track comes to its end by itself; a StopMusic or a new track
		/// before that drops it.
		/// </summary>
		public static void StartMusic(string path, Action onEnded)
		{
			PlayMusic(path, 0f, onEnded);

			if (watcher == null)
			{
				GameObject watcherObject = new GameObject("FmodMusicWatcher");
				UnityEngine.Object.DontDestroyOnLoad(watcherObject);
				watcher = watcherObject.AddComponent<FmodMusicWatcher>();
			}
		}

		public static void StopMusic(float fadeOut = 3f)
		{
			musicEnded = null;
			if (music == null)
				return;
			music.Stop(fadeOut);
			music = null;
		}

		private static void PlayMusic(string path, float fadeIn, Action onEnded)
		{
			StopMusic(fadeIn);

			music = new FmodEventInstance(path);
			musicEnded = onEnded;
			music.Start(fadeIn);
		}

		/// <summary>
		/// The fight track, kept apart from the music track so that a battle keeps its track from
		/// one turn to the next; a new one replaces it.
		/// </summary>
		public static void StartBattleMusic(FmodEventInstance instance, float fadeIn)
		{
			if (battleMusic != null && battleMusic != instance)
				battleMusic.Stop(fadeIn);
			battleMusic = instance;
			if (!battleMusic.IsPlaying())
				battleMusic.Start(fadeIn);
		}

		public static bool HasBattleMusic()
		{
			return battleMusic != null && battleMusic.IsPlaying();
		}

		public static void StopBattleMusic(float fadeOut = 3f)
		{
			if (battleMusic == null)
				return;
			battleMusic.Stop(fadeOut);
			battleMusic = null;
		}

		internal static void CheckMusicEnded()
		{
			if (music == null || musicEnded == null || music.IsPlaying())
				return;

			Action ended = musicEnded;
			music = null;
			musicEnded = null;
			ended();
		}
	}
}
