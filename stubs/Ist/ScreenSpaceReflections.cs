// Stand-in for the screen-space reflections library's camera effect (Ist.ScreenSpaceReflections): a component that is switched
// on or off; it draws nothing.
using UnityEngine;

namespace Ist
{
    public class ScreenSpaceReflections : MonoBehaviour
    {
    }
}
