/*
 * Each time the component is enabled, it switches on every Graphic and Renderer on this GameObject
 * and on all its children. Nothing in the class switches them off again.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonConsoleHide : MonoBehaviour
    {
        // --------------------------------------------------------------------

        private void OnEnable()
        {
            UpdateState();
        }

        void UpdateState()
        {
            // Passing true also collects components on inactive children, so those are already
            // enabled when their objects are activated later.
            var children1 = gameObject.GetComponentsInChildren<Graphic>(true);
            foreach (Graphic n in children1)
            {
                n.enabled = true;
            }

            var children2 = gameObject.GetComponentsInChildren<Renderer>(true);

            foreach (Renderer n in children2)
            {
                n.enabled = true;
            }
        }
    }
}
