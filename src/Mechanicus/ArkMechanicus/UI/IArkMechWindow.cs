using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// A hub screen paired with a sector of the ship. Init runs once with the window briefly
    /// active; on a switch, BeforeOpen runs first, then every shown window is left and hidden, and
    /// the new one is shown and selected.
    /// </summary>
    public interface IArkMechWindow
    {
        void Init();

        bool IsEnable();

        void BeforeOpen();

        void Select();

        void Leave();

        GameObject GetGameObject();

        IArkMechSector GetSector();
    }
}
