// Stand-in for the engine's Graphic and MaskableGraphic (UnityEngine.UI): the drawable UI element with a colour, a material
// and the raycast-target flag. Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultGraphicMaterial;

        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        // With no material of its own a graphic answers the shared default UI material, as the engine does.
        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                    return m_Material;
                if (defaultGraphicMaterial == null)
                    defaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
                return defaultGraphicMaterial;
            }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
