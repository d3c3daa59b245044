/*
 * Fires the Animator's "go" trigger in an endless loop at random intervals. RepairFX plays a sound
 * and starts the particle system. The sound is either the single sfx event or, when useRandomSfx
 * is set, one entry picked from randomFmodEventSfx.
 */
using System.Collections;
using FMODUnity;
using Mechanicus.Data.Customizations;
using Sirenix.OdinInspector;
using UnityEngine;

public class ServoskullRepairFX : MonoBehaviour
{
    public ParticleSystem partSys;
    private Animator anim;
    private float startDelayOffset;

    [SerializeField]
    private bool useRandomSfx;

    [SerializeField]
    [DrawWithUnity]
    [EventRef]
    [HideIf(nameof(useRandomSfx), true)]
    private string sfx;

    public float waitMin = 3f;
    public float waitMax = 10f;

    [SerializeField]
    [ShowIf(nameof(useRandomSfx), true)]
    private System.Collections.Generic.List<string> randomFmodEventSfx =
        new System.Collections.Generic.List<string>();

    private void OnEnable()
    {
        startDelayOffset = waitMin;
        anim = GetComponent<Animator>();
        StartCoroutine(Wait());
    }

    private void RepairFX()
    {
        if (useRandomSfx)
        {
            // An empty or null random list plays no sound, but the particles still play.
            if (randomFmodEventSfx != null && randomFmodEventSfx.Count > 0)
            {
                gameObject.SafePlayOneShotAttached(randomFmodEventSfx[Random.Range(0, randomFmodEventSfx.Count)]);
            }
        }
        else
        {
            gameObject.SafePlayOneShotAttached(sfx);
        }

        partSys.Play();
    }

    private IEnumerator Wait()
    {
        // The first wait subtracts startDelayOffset (waitMin): with 3 and 10 it lasts 0–7 s, and
        // later waits last 3–10 s.
        yield return new WaitForSeconds(Random.Range(waitMin, waitMax) - startDelayOffset);
        anim.SetTrigger("go");
        startDelayOffset = 0;

        // Each cycle starts a fresh coroutine and lets the current one end, so the loop runs until
        // the object is disabled.
        StartCoroutine(Wait());
    }
}
