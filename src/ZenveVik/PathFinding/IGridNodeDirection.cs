/*
 * A grid direction given as a positional offset and an angle.
 */
using UnityEngine;

namespace ZenveVik.PathFinding
{
    public interface IGridNodeDirection
    {
        Vector3 GetOffset();
        float GetAngle();
    }
}
