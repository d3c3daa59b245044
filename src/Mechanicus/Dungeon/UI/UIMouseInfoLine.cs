/*
 * Holds the label, colour and icon of one tooltip line created by UIMouseInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Utils;

namespace Mechanicus.Dungeon.UI
{
    public class UIMouseInfoLine : MonoBehaviour
    {
        public Text label;
		public Color color;
		public Sprite icon;
    }
}
