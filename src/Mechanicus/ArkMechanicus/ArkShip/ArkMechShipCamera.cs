/*
 * Turns this object every frame, after normal updates, to face arkMech's transform; the attribute
 * also lets it run in the editor.
 */
using UnityEngine;

namespace Mechanicus.ArkMechanicus.ArkShip
{
    [ExecuteInEditMode]
    public class ArkMechShipCamera : MonoBehaviour
    {
        public GameObject arkMech;

        void Start()
        {

        }

        void LateUpdate()
        {
            transform.LookAt(arkMech.transform);
        }
    }
}
