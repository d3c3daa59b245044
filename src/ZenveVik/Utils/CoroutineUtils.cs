/*
 * MonoBehaviour extensions that run an action after a number of frames through a coroutine on the
 * given behaviour; the three context helpers defer GameContextSystem AddLayer, RemoveLayer and
 * SetContext calls. The coroutine belongs to that behaviour, so deactivating or destroying it
 * drops the pending call.
 */
using System;
using System.Collections;
using ZenveVik.GameSystems.Contexts;
using UnityEngine;

namespace ZenveVik.Utils
{
    public static class CoroutineUtils
    {
        public static void AddLayerDelayed(this MonoBehaviour mono, IGameContext context, int frames = 0, GameContextSystem.INDEX index = GameContextSystem.INDEX.MAIN)
        {
            mono.InvokeFunction(() => GameContextSystem.AddLayer(context,index), frames);
        }

        public static void RemoveLayerDelayed(this MonoBehaviour mono, IGameContext context, int frames = 0)
        {
            mono.InvokeFunction(() => GameContextSystem.RemoveLayer(context, true), frames);
        }

        public static void SetContextDelayed(this MonoBehaviour mono, IGameContext context, int frames = 0, GameContextSystem.INDEX index = GameContextSystem.INDEX.MAIN)
        {
            mono.InvokeFunction(() => GameContextSystem.SetContext(context, index), frames);
        }

        public static void InvokeFunction(this MonoBehaviour mono, Action action, int frames = 0)
        {
            mono.StartCoroutine(CrtDelayedAction(action, frames));
        }

        private static IEnumerator CrtDelayedAction(Action func, int frames)
        {
            // With frames 0 the action runs synchronously inside StartCoroutine; with 1 it runs on
            // the next frame.
            for (int i = 0; i < frames; i++)
                yield return null;
            func();
        }
    }
}
