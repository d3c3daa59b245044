// Stand-in for the ambient-occlusion library's camera effect (HBAO_Integrated): a component that is switched on or off; it
// draws nothing.
using UnityEngine;

public class HBAO_Integrated : MonoBehaviour
{
}
