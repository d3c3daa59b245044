/*
 * Plays an optional sound and two particle systems in a loop while enabled. The delay is drawn
 * once per OnEnable and reused by every cycle, so the interval stays fixed until the object is
 * re-enabled. OnDisable ends the loop.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using FMODUnity;
using System.Collections.Generic;

public class SmokeBurst : MonoBehaviour
{
    public ParticleSystem part1Sys;
    public ParticleSystem part2Sys;
    private WaitForSeconds waitSeconds;

    [SerializeField]
    [DrawWithUnity]
    [EventRef]
    private string sfx;

    public float waitMin = 3f;
    public float waitMax = 10f;

    private void OnEnable()
    {
        waitSeconds = new WaitForSeconds(Random.Range(waitMin, waitMax));

        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return waitSeconds;

        if (sfx != string.Empty)
        {
            gameObject.SafePlayOneShotAttached(sfx);
        }

        part1Sys.Play();
        part2Sys.Play();

        // Each cycle starts the next one, so only StopAllCoroutines in OnDisable ends the loop.
        StartCoroutine(Wait());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
