/*
 * On Awake, destroys each GameObject listed in the inspector. With test set, null entries are
 * skipped; otherwise every entry goes straight to Destroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.Libraries
{
    // -------------------------------------------------------------------------
    public class UIDebugAction : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> gameObjectsToDestroy;

        [SerializeField]
        private bool test;

        // -------------------------------------------------------------------------
        void Awake()
        {
            // The test flag only decides whether entries are checked for null before Destroy is
            // called.
            if (test)
            {
                foreach (GameObject go in gameObjectsToDestroy)
                {
                    if (go != null)
                    {
                        Destroy(go);
                    }
                }
            }
            else
            {
                foreach (GameObject go in gameObjectsToDestroy)
                {
                    Destroy(go);
                }
            }
        }
    }
}
