// Stand-in for the engine's GraphicRaycaster (UnityEngine.UI): finds the raycast-target graphics of its canvas under a
// screen point. Canvases are overlays: a graphic's world rectangle is its screen rectangle.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        static readonly List<GraphicRaycaster> enabledRaycasters = new List<GraphicRaycaster>();

        internal static GraphicRaycaster[] Active()
        {
            return enabledRaycasters.ToArray();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!enabledRaycasters.Contains(this))
                enabledRaycasters.Add(this);
        }

        protected override void OnDisable()
        {
            enabledRaycasters.Remove(this);
            base.OnDisable();
        }

        // Adds a result for every active, enabled raycast target whose nearest canvas is this one and whose rectangle holds
        // the point; depth is the drawing order, later drawn on top.
        internal void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
                return;
            int depth = 0;
            Visit(canvas.transform, canvas, eventData.position, ref depth, resultAppendList);
        }

        void Visit(Transform node, Canvas canvas, Vector2 point, ref int depth, List<RaycastResult> results)
        {
            if (!node.gameObject.activeInHierarchy)
                return;
            foreach (Graphic graphic in node.GetComponents<Graphic>())
            {
                depth++;
                if (!graphic.isActiveAndEnabled || !graphic.raycastTarget || graphic.GetComponentInParent<Canvas>() != canvas)
                    continue;
                if (!Contains(graphic.rectTransform, point))
                    continue;
                results.Add(new RaycastResult { gameObject = graphic.gameObject, depth = depth, sortingOrder = canvas.sortingOrder, index = results.Count });
            }
            for (int i = 0; i < node.childCount; i++)
                Visit(node.GetChild(i), canvas, point, ref depth, results);
        }

        static bool Contains(RectTransform rect, Vector2 point)
        {
            if (rect == null)
                return false;
            Vector3[] corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            float minX = Mathf.Min(Mathf.Min(corners[0].x, corners[1].x), Mathf.Min(corners[2].x, corners[3].x));
            float maxX = Mathf.Max(Mathf.Max(corners[0].x, corners[1].x), Mathf.Max(corners[2].x, corners[3].x));
            float minY = Mathf.Min(Mathf.Min(corners[0].y, corners[1].y), Mathf.Min(corners[2].y, corners[3].y));
            float maxY = Mathf.Max(Mathf.Max(corners[0].y, corners[1].y), Mathf.Max(corners[2].y, corners[3].y));
            return point.x >= minX && point.x <= maxX && point.y >= minY && point.y <= maxY;
        }
    }
}
