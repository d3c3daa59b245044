// Stand-in for the screen-space reflections library's G-buffer helper (Ist.GBufferUtils): a component that is switched on or
// off; it copies no buffers.
using UnityEngine;

namespace Ist
{
    public class GBufferUtils : MonoBehaviour
    {
    }
}
