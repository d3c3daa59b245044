using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Placement cursor on the battle grid: a preview of the unit at the place it would go, turned
    /// toward a point, sized to the unit and tinted. Showing it again moves it.
    /// </summary>
    public class HUDCursor : MonoBehaviour
    {
        private const string COLOR_PROPERTY = "_Color";

        [SerializeField]
        private Transform preview;

        /// <summary>
        /// The cursor HUD of the world HUD, added beside its object HUD when the scene has none;
        /// null outside a battle HUD.
        /// </summary>
        public static HUDCursor Get()
        {
            if (HUDManager.HUDWorld == null)
            {
                return null;
            }

            HUDCursor hud = HUDManager.HUDWorld.GetHud<HUDCursor>();
            if (hud != null)
            {
                return hud;
            }

            HUDObject hudObject = HUDManager.HUDWorld.GetHud<HUDObject>();
            if (hudObject == null)
            {
                return null;
            }

            hud = hudObject.GetComponent<HUDCursor>();
            if (hud == null)
            {
                hud = hudObject.gameObject.AddComponent<HUDCursor>();
            }
            return hud;
        }

        /// <summary>
        /// Places the preview on position, turned toward lookAt on the horizontal plane. Its
        /// centre lies centerOffset above the position, as for a unit covering several nodes.
        /// </summary>
        public void Show(Vector3 position, NodeRenderer3D source, Vector3 lookAt, Vector3 centerOffset, float size, Color color)
        {
            if (preview == null)
            {
                GameObject previewObject = new GameObject("HUDCursorPreview");
                previewObject.transform.SetParent(transform, false);
                preview = previewObject.transform;

                HUDLibrary library = AssetLibrary.Get<HUDLibrary>();
                if (library != null && library.matHUDCursorPreview != null)
                {
                    previewObject.AddComponent<MeshRenderer>().sharedMaterial = library.matHUDCursorPreview;
                }
            }

            preview.position = position + centerOffset;
            Vector3 direction = lookAt - position;
            direction.y = 0f;
            if (direction.sqrMagnitude > 0.0001f)
            {
                preview.rotation = Quaternion.LookRotation(direction.normalized, Vector3.up);
            }
            preview.localScale = Vector3.one * Mathf.Max(0.01f, size);

            foreach (Renderer previewRenderer in preview.GetComponentsInChildren<Renderer>(true))
            {
                if (previewRenderer.sharedMaterial != null)
                {
                    previewRenderer.material.SetColor(COLOR_PROPERTY, color);
                }
            }

            preview.gameObject.SetActive(true);
        }

        public void Hide()
        {
            if (preview != null)
            {
                preview.gameObject.SetActive(false);
            }
        }
    }
}
