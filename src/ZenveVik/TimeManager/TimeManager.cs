/*
 * Static front for timed callbacks: Awake makes the last awakened TimeManager the shared instance
 * and fills a WaitForSeconds cache, and Delay runs callbacks as coroutines on it. Without an
 * instance, Delay and Clean do nothing; Clean or destroying the object drops every pending
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace ZenveVik.TimeManager
{
	public class TimeManager : MonoBehaviour
	{
		private static TimeManager instance;
		private static Dictionary<float, WaitForSeconds> cachedWaitForSeconds = new Dictionary<float, WaitForSeconds>();

		private void Awake()
		{
			instance = this;
			cachedWaitForSeconds = new Dictionary<float, WaitForSeconds>();

			// Caches 50 waits from 0.0 to 4.9 seconds in 0.1 steps; GetWaitForSeconds reuses one
			// only when the requested float equals a key exactly.
			for (int i = 0; i < 5; i++)
			{
				for (int j = 0; j < 10; j++)
				{
					float waitTime = i + (float)j / 10;
					cachedWaitForSeconds.Add(waitTime, new WaitForSeconds(waitTime));
				}
			}
		}

		private void OnDestroy()
		{
			StopAllCoroutines();
		}

		public static void Clean()
		{
			if (instance == null)
				return;
			instance.StopAllCoroutines();
		}
		public static void Delay(float seconds, Action callback)
		{
            if (instance == null)
            { return; }
			instance.StartCoroutine(CrtDelay(seconds, callback));
		}

		public static void Delay(int frames, Action callback)
		{
			if (instance == null)
				return;
			instance.StartCoroutine(CrtDelay(frames, callback));
		}

		public static Coroutine LaunchCoroutine(IEnumerator coroutine)
		{
			return instance.StartCoroutine(coroutine);
		}

		static IEnumerator CrtDelay(int frames, [NotNull]Action callback)
		{
			// Zero and negative counts both run the callback synchronously inside StartCoroutine;
			// with 2 it runs two frames later.
			if (frames < 0)
			{
				callback();
				yield break;
			}

			for (int i = 0; i < frames; i++)
				yield return null;
			callback();
		}


		static IEnumerator CrtDelay(float seconds, [NotNull]Action callback)
		{
			if (seconds <= 0)
			{
				callback();
				yield break;
			}
			// WaitForSeconds runs on scaled time, so a timeScale of 0 holds the callback back.
			yield return GetWaitForSeconds(seconds);
			callback();
		}

		static WaitForSeconds GetWaitForSeconds(float seconds)
		{
			if (!cachedWaitForSeconds.TryGetValue(seconds, out WaitForSeconds value))
				value = new WaitForSeconds(seconds);
			return value;
		}

	}
}
