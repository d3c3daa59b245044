/*
 * An empty MonoBehaviour with no fields or methods; it adds no behaviour.
 */
using UnityEngine;
namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechanicusDebugScene : MonoBehaviour {
    }
}
