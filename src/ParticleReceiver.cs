using System.Collections;
using UnityEngine;

/// <summary>
/// Where the particles drawn by a ParticleAttractor land in the interface (the resource counter
/// they feed). ShowFx plays the arrival effect: it shows the effect object, restarts its
/// particles, and hides it again after fxDuration seconds.
/// </summary>
public class ParticleReceiver : MonoBehaviour
{
    [SerializeField]
    private GameObject fx;

    [SerializeField]
    private float fxDuration = 1.5f;

    private Coroutine hideFx;

    private void Awake()
    {
        if (fx != null)
        {
            fx.SetActive(false);
        }
    }

    public void ShowFx()
    {
        if (fx == null)
        {
            return;
        }

        if (hideFx != null)
        {
            StopCoroutine(hideFx);
            hideFx = null;
        }

        fx.SetActive(true);
        foreach (ParticleSystem particleSystem in fx.GetComponentsInChildren<ParticleSystem>(true))
        {
            particleSystem.Clear();
            particleSystem.Play();
        }

        if (gameObject.activeInHierarchy)
        {
            hideFx = StartCoroutine(CrtHideFx());
        }
    }

    private IEnumerator CrtHideFx()
    {
        yield return new WaitForSeconds(fxDuration);
        hideFx = null;
        fx.SetActive(false);
    }
}
