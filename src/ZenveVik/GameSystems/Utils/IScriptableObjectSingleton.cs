/*
 * Lets a ScriptableObject be handed in as the shared instance.
 */
using UnityEngine;

namespace ZenveVik.GameSystems.Utils
{
    public interface IScriptableObjectSingleton
    {       
        void SetInstance(ScriptableObject so);
    }
}
