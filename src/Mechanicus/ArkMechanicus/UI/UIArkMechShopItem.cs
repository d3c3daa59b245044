/*
 * Holds empty Start and Update hooks and does nothing else.
 */
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechShopItem : MonoBehaviour {
        void Start () {

        }
    
        void Update () {

        }
    }
}
