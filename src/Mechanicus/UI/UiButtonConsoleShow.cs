/*
 * Each time the component is enabled, it switches off every Graphic and Renderer on this
 * GameObject and on all its children. Nothing in the class switches them back on.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonConsoleShow : MonoBehaviour
    {
        // --------------------------------------------------------------------

        private void OnEnable()
        {
            UpdateState();
        }

        void UpdateState()
        {
            // Passing true also reaches inactive children, so they stay hidden when their objects
            // are activated later.
            var children1 = gameObject.GetComponentsInChildren<Graphic>(true);
            foreach (Graphic n in children1)
            {
                n.enabled = false;
            }

            var children2 = gameObject.GetComponentsInChildren<Renderer>(true);

            foreach (Renderer n in children2)
            {
                n.enabled = false;
            }
        }
    }
}
