// Stand-in for the bloom library's camera effect (AmplifyBloom.AmplifyBloomEffect): a component that is switched on or off; it
// draws nothing.
using UnityEngine;

namespace AmplifyBloom
{
    public class AmplifyBloomEffect : MonoBehaviour
    {
    }
}
