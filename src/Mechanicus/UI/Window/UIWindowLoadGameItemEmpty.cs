/*
 * Row shown for an empty slot; it keeps its owners and a zero-based index and displays the index
 * one-based, so index 0 shows as "1".
 */
using TMPro;
using UnityEngine;

namespace Mechanicus.UI.Window
{
    public class UIWindowLoadGameItemEmpty : MonoBehaviour
    {
        private UIWindowManager windowManager;
        private UIWindowLoadGame window;
        
        private int index;
        [SerializeField] private TextMeshProUGUI txtIndex;
        
        public void Initialize(UIWindowManager windowManager, UIWindowLoadGame window, int index)
        {
            this.windowManager = windowManager;
            this.window = window;

            this.index = index;
            this.txtIndex.text = (index + 1).ToString();
        }
    }
}
