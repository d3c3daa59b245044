using System.Collections;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    /// <summary>
    /// A 3D area of the hub ship, paired with the UI window that is shown while the camera looks at
    /// it. Init runs once as a coroutine when the hub loads; Select and Leave run as the hub moves
    /// to and away from the sector.
    /// </summary>
    public interface IArkMechSector
    {
        IEnumerator Init();

        bool IsEnable();

        void Select();

        void Leave();

        GameObject GetGameObject();
    }
}
