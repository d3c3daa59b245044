/*
 * Contract returning a Bounds value for the implementer.
 */
using UnityEngine;


namespace ZenveVik.Interfaces
{
    public interface IBoundable
    {
        Bounds Get();
    }
}
