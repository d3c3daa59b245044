using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Marker laid on one grid node of a range preview. SetColor tints every renderer under it,
    /// each with its own material copy so other markers keep their colour.
    /// </summary>
    public class HUDRadiusNode : MonoBehaviour
    {
        private const string COLOR_PROPERTY = "_Color";

        [SerializeField]
        private Color color = Color.white;

        public void SetColor(Color color)
        {
            this.color = color;
            foreach (Renderer nodeRenderer in GetComponentsInChildren<Renderer>(true))
            {
                nodeRenderer.material.SetColor(COLOR_PROPERTY, color);
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
