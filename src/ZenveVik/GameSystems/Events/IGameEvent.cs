/*
 * Event contract: register or drop any object as listener, then fire.
 */
using UnityEngine;

namespace ZenveVik.GameSystems.Events
{
    public interface IGameEvent
    {
        void Listen(object listener);
        void Unlisten(object listener);
        void Trigger();
    }
}
