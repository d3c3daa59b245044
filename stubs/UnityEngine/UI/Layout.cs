// Stand-in for the engine's layout components (UnityEngine.UI): layout groups, ContentSizeFitter and LayoutRebuilder keep
// their settings; the stand-in computes no layout, since nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] TextAnchor m_ChildAlignment;

        public TextAnchor childAlignment
        {
            get { return m_ChildAlignment; }
            set { m_ChildAlignment = value; }
        }
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        // Fits the rectangle's width to its content; no content is measured here.
        public virtual void SetLayoutHorizontal()
        {
        }

        // Fits the rectangle's height to its content; no content is measured here.
        public virtual void SetLayoutVertical()
        {
        }
    }

    public static class LayoutRebuilder
    {
        // Lays out the rectangle and its children at once; no layout is computed here.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
