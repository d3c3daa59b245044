/*
 * Starts the chosen FMOD event each time this component is enabled. One FmodEventInstance is
 * created on first enable and reused after that. Stop(2f) is called only on destroy; disabling
 * does not stop the event.
 */
using ZenveVik.Utils.Fmod;
using FMODUnity;
using Sirenix.OdinInspector;
using UnityEngine;

public class TimelineFmodEvent : MonoBehaviour
{
    
    [SerializeField] [DrawWithUnity] [EventRef]
    private string musicEvent;

    private FmodEventInstance evtInstance;

    private void OnEnable()
    {
        if (evtInstance == null)
        {
            evtInstance = new FmodEventInstance(musicEvent);
        }

        evtInstance.Start();
    }

    private void OnDestroy()
    {
        if (evtInstance != null)
        {
            evtInstance.Stop(2f);
        }
    }
}
