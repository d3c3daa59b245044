/*
 * Each time the component is enabled, OnEnable calls UpdateState, whose body is empty, so enabling
 * it changes nothing on the object.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonConsoleGameObjectHide : MonoBehaviour
    {
        // --------------------------------------------------------------------

        private void OnEnable()
        {
            UpdateState();
        }

        void UpdateState()
        {
        }
    }
}
