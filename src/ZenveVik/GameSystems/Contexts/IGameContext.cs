/*
 * Contract for a ScriptableObject-backed context that is enabled or disabled per
 * GameContextSystem.INDEX and can remove its layer.
 */
using UnityEngine;

namespace ZenveVik.GameSystems.Contexts
{
    public interface IGameContext
    {
        ScriptableObject GetScriptableObject();
        void Enable(GameContextSystem.INDEX index);
        void Disable(GameContextSystem.INDEX index);
        void RemoveLayer();
    }
}
