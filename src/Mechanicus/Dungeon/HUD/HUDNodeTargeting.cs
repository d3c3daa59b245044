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

        private bool selected;
        private bool hovered;
        private bool servoskullSelected;
        private bool aiming;
        private Vector3 aimStart;
        private Vector3 aimEnd;
        private float aimWidth;
        private Material aimMaterial;
        private bool fovDistanceShown;
        private float fovDistance;
        private bool fovInRange;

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
            selected = true;
            SetActive(selectVisual, true);
        }

        public void UnSelect()
        {
            selected = false;
            SetActive(selectVisual, false);
        }

        public void Hover()
        {
            hovered = true;
            SetActive(hoverVisual, true);
        }

        public void UnHover()
        {
            hovered = false;
            SetActive(hoverVisual, false);
        }

        public void SelectServoskull()
        {
            servoskullSelected = true;
            SetActive(servoskullVisual, true);
        }

        public void UnSelectServoskull()
        {
            servoskullSelected = false;
            SetActive(servoskullVisual, false);
        }

        /// <summary>
        /// Draws the aim line from start to end; a new aim replaces the previous one. Without a
        /// line in the prefab one is created under the marks.
        /// </summary>
        public void AimTarget(Vector3 start, Vector3 end, float width, Material material)
        {
            aiming = true;
            aimStart = start;
            aimEnd = end;
            aimWidth = width;
            aimMaterial = material;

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
            aiming = false;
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
            fovDistanceShown = true;
            fovDistance = distance;
            fovInRange = inRange;

            SetActive(fovDistanceContainer, true);
            if (txtFOVDistance != null)
            {
                txtFOVDistance.text = distance.ToString("0.#", CultureInfo.InvariantCulture);
                txtFOVDistance.color = inRange ? colorInRange : colorOutOfRange;
            }
        }

        public void HideFOVDistance()
        {
            fovDistanceShown = false;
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
