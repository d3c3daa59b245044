using System.Globalization;
using Mechanicus.Dungeon.Entities;
using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Targeting marks of one node, among its HUD elements: selected as a possible target,
    /// hovered, picked as a servoskull attach target, the aim line drawn to it and the distance
    /// shown when it stands out of range. Each mark is shown and hidden on its own. A node without
    /// one in its prefab gets one on first use.
    /// </summary>
    public class HUDNodeTargeting : MonoBehaviour
    {
        [SerializeField]
        private GameObject selectVisual;
        [SerializeField]
        private GameObject hoverVisual;
        [SerializeField]
        private GameObject servoskullVisual;
        [SerializeField]
        private LineRenderer aimLine;
        [SerializeField]
        private GameObject fovDistanceContainer;
        [SerializeField]
        private TextMeshPro txtFOVDistance;
        [SerializeField]
        private Color colorInRange = Color.white;
        [SerializeField]
        private Color colorOutOfRange = new Color(0.95f, 0.25f, 0.20f, 1f);

        /// <summary>
        /// The targeting marks of the node, added under its HUD anchor (or the node itself) when it
        /// has none yet; null for a node that no longer exists.
        /// </summary>
        public static HUDNodeTargeting Get(INode node)
        {
            if (node == null || node.Get() == null)
            {
                return null;
            }

            Node nodeObject = node.Get();
            HUDNodeTargeting hud = nodeObject.Hud.GetHud<HUDNodeTargeting>();
            if (hud == null)
            {
                Transform root = nodeObject.Hud.Anchor != null ? nodeObject.Hud.Anchor : nodeObject.transform;
                hud = root.gameObject.AddComponent<HUDNodeTargeting>();
            }

            return hud;
        }

        public void Select()
        {
            SetActive(selectVisual, true);
        }

        public void UnSelect()
        {
            SetActive(selectVisual, false);
        }

        public void Hover()
        {
            SetActive(hoverVisual, true);
        }

        public void UnHover()
        {
            SetActive(hoverVisual, false);
        }

        public void SelectServoskull()
        {
            SetActive(servoskullVisual, true);
        }

        public void UnSelectServoskull()
        {
            SetActive(servoskullVisual, false);
        }

        /// <summary>
        /// Draws the aim line from start to end; a new aim replaces the previous one. Without a
        /// line in the prefab one is created under the marks.
        /// </summary>
        public void AimTarget(Vector3 start, Vector3 end, float width, Material material)
        {
            if (aimLine == null)
            {
                GameObject line = new GameObject("AimLine");
                line.transform.SetParent(transform, false);
                aimLine = line.AddComponent<LineRenderer>();
            }

            if (material != null)
            {
                aimLine.sharedMaterial = material;
            }
            aimLine.transform.position = start;
            aimLine.gameObject.SetActive(true);
        }

        public void UnAimTarget()
        {
            if (aimLine != null)
            {
                aimLine.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the distance to the node in grid units, one decimal, in the out-of-range colour
        /// unless inRange.
        /// </summary>
        public void ShowFOVDistance(float distance, bool inRange)
        {
            SetActive(fovDistanceContainer, true);
            if (txtFOVDistance != null)
            {
                txtFOVDistance.text = distance.ToString("0.#", CultureInfo.InvariantCulture);
                txtFOVDistance.color = inRange ? colorInRange : colorOutOfRange;
            }
        }

        public void HideFOVDistance()
        {
            SetActive(fovDistanceContainer, false);
        }

        private static void SetActive(GameObject visual, bool active)
        {
            if (visual != null)
            {
                visual.SetActive(active);
            }
        }
    }
}
