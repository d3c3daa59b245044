/*
 * Plays an FMOD event whenever the object is enabled, creating the instance once and reusing it on
 * later enables. Disabling does not stop the event; only OnDestroy calls Stop, with 2f.
 */
using ZenveVik.Utils.Fmod;
using Sirenix.OdinInspector;
using UnityEngine;

// -------------------------------------------------------------------------
public class UIEndingMusicTimeline : MonoBehaviour
{
    [SerializeField]
    [FMODUnity.EventRefAttribute]
    [DrawWithUnity]
    string musicEvent;

    private FmodEventInstance evtInstance;

    // -------------------------------------------------------------------------
    void OnEnable()
    {
        if (evtInstance == null)
            evtInstance = new FmodEventInstance(musicEvent);

        evtInstance.Start();
    }

    // -------------------------------------------------------------------------
    void OnDestroy()
    {
        if (evtInstance != null)
            evtInstance.Stop(2f);
    }
}
