/*
 * On start it puts the object far back on the Z axis, then tweens it in two eased steps: a fast
 * 0.75-second rush to -30, then a slow five-second settle to -20.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.ArkShip
{
    public class ArkMechShipFlight : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(Process());
        }

        IEnumerator Process()
        {
            transform.position = new Vector3(0,0,-15000);

            // WaitForCompletion makes the coroutine wait here, so the second tween starts only
            // after the first has finished.
            yield return transform.DOMoveZ(-30, 0.75f).SetEase(Ease.OutSine).WaitForCompletion();
            yield return transform.DOMoveZ(-20, 5f).SetEase(Ease.OutSine).WaitForCompletion();
        }
    }
}
