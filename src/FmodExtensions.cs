using FMODUnity;
using UnityEngine;

/// <summary>
/// One-shot sounds that skip an empty event path, so a sound left unset in the data plays nothing.
/// </summary>
public static class FmodExtensions
{
    public static void SafePlayOneShot(this GameObject gameObject, string eventPath)
    {
        if (string.IsNullOrEmpty(eventPath) || gameObject == null)
            return;
        RuntimeManager.PlayOneShot(eventPath, gameObject.transform.position);
    }

    public static void SafePlayOneShotAttached(this GameObject gameObject, string eventPath)
    {
        if (string.IsNullOrEmpty(eventPath) || gameObject == null)
            return;
        RuntimeManager.PlayOneShotAttached(eventPath, gameObject);
    }
}
