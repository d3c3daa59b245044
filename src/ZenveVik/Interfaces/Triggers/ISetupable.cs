/*
 * The lowercase gameObject property matches Component's, so any MonoBehaviour implementer already
 * satisfies it.
 */
using UnityEngine;

namespace ZenveVik.Interfaces.Triggers
{
    public interface ISetupable
    {
        GameObject gameObject { get; }
        void Setup();
    }
}
