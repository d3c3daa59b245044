/*
 * Switches a character between an animated pose and a physics ragdoll. Start makes every child
 * rigidbody kinematic so the Animator drives the pose. Kill can be called from outside, or by
 * Update on left-mouse release when explodeOnClic is set. It hands the body to physics with an
 * explosion push, then PhaseShift fades the "_Phaseshifting" material value out and back in around
 * a return to animation.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.Utilities;
using UnityEngine;
using DG;
using DG.Tweening;

public class RagdollTest : MonoBehaviour {
    /// <summary>
    /// Cleared by Kill and set again only at the end of PhaseShift, so further Kill calls during
    /// the 3-second cycle are ignored.
    /// </summary>
    private bool canExplode;
    public float explosionForce;
    public bool explodeOnClic;
    public Vector3 explosionPosition;
    public float explosionRadius;

    private void Start()
    {
        GetComponentsInChildren<Rigidbody>().ForEach(rigidbody =>
        {
            rigidbody.isKinematic = true;
        });
        canExplode = true;
    }

    private void Update() {
        if (explodeOnClic && Input.GetMouseButtonUp(0)) {
            Kill();
        }
    }

    public void Kill() {
        if (canExplode) {
            GetComponent<Animator>().enabled = false;
            GetComponentsInChildren<Rigidbody>().ForEach(rigidbody =>
            {
                // Bodies are made non-kinematic before the force is added, because kinematic
                // rigidbodies ignore forces.
                rigidbody.isKinematic = false;
            });
            GetComponentsInChildren<Rigidbody>().ForEach(rigidbody => {
                rigidbody.AddExplosionForce(explosionForce, explosionPosition, explosionRadius);
            });
            canExplode = false;
            StartCoroutine(PhaseShift());
        }
    }

    private IEnumerator PhaseShift()
    {
        yield return new WaitForSeconds(2f);
        GetComponentsInChildren<Renderer>().ForEach(renderer =>
        {
            // Reading renderer.material gives each renderer its own material instance, so the
            // 1-second tween does not edit the shared asset.
            renderer.material.DOFloat(0f, "_Phaseshifting", 1);
        });
        
        yield return new WaitForSeconds(1f);
        // Runs once the 1-second fade to 0 has finished, then animation and kinematic bodies
        // return before fading back to 1.
        GetComponent<Animator>().enabled = true;
        GetComponentsInChildren<Rigidbody>().ForEach(rigidbody =>
        {
            rigidbody.isKinematic = true;
        });
        GetComponentsInChildren<Renderer>().ForEach(renderer =>
        {
            renderer.material.DOFloat(1f, "_Phaseshifting", 1);
        });

        canExplode = true;
    }
}
