using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// The grid nodes of a range preview, as the reach of a skill or the area a unit can be
    /// deployed on: one radius marker per grid node, laid on the node. Markers are reused once
    /// hidden.
    /// </summary>
    public class HUDGridRadius : MonoBehaviour
    {
        private readonly Dictionary<GridNode, HUDRadiusNode> shown = new Dictionary<GridNode, HUDRadiusNode>();
        private readonly Stack<HUDRadiusNode> pool = new Stack<HUDRadiusNode>();

        /// <summary>
        /// The radius HUD of the world HUD, added beside its object HUD when the scene has none;
        /// null outside a battle HUD.
        /// </summary>
        public static HUDGridRadius Get()
        {
            if (HUDManager.HUDWorld == null)
            {
                return null;
            }

            HUDGridRadius hud = HUDManager.HUDWorld.GetHud<HUDGridRadius>();
            if (hud != null)
            {
                return hud;
            }

            HUDObject hudObject = HUDManager.HUDWorld.GetHud<HUDObject>();
            if (hudObject == null)
            {
                return null;
            }

            hud = hudObject.GetComponent<HUDGridRadius>();
            if (hud == null)
            {
                hud = hudObject.gameObject.AddComponent<HUDGridRadius>();
            }
            return hud;
        }

        /// <summary>
        /// Lays a marker on each grid node, then hands it to setup, for example to colour it. A
        /// node already marked keeps its marker and is set up again.
        /// </summary>
        public void Show(IEnumerable<GridNode> gridNodes, Action<HUDRadiusNode> setup)
        {
            if (gridNodes == null)
            {
                return;
            }

            foreach (GridNode gridNode in gridNodes)
            {
                if (gridNode == null)
                {
                    continue;
                }

                HUDRadiusNode radiusNode;
                if (!shown.TryGetValue(gridNode, out radiusNode))
                {
                    radiusNode = Take();
                    shown[gridNode] = radiusNode;
                }

                radiusNode.transform.position = gridNode.Position;
                if (setup != null)
                {
                    setup(radiusNode);
                }
                radiusNode.Show();
            }
        }

        public void Hide(IEnumerable<GridNode> gridNodes)
        {
            if (gridNodes == null)
            {
                return;
            }

            foreach (GridNode gridNode in gridNodes)
            {
                HUDRadiusNode radiusNode;
                if (gridNode == null || !shown.TryGetValue(gridNode, out radiusNode))
                {
                    continue;
                }

                shown.Remove(gridNode);
                Release(radiusNode);
            }
        }

        public void HideAll()
        {
            foreach (HUDRadiusNode radiusNode in shown.Values)
            {
                Release(radiusNode);
            }
            shown.Clear();
        }

        private HUDRadiusNode Take()
        {
            while (pool.Count > 0)
            {
                HUDRadiusNode pooled = pool.Pop();
                if (pooled != null)
                {
                    return pooled;
                }
            }

            HUDLibrary library = AssetLibrary.Get<HUDLibrary>();
            if (library != null && library.prefabHUDRadiusNode != null)
            {
                return Instantiate(library.prefabHUDRadiusNode, transform);
            }

            GameObject marker = new GameObject("HUDRadiusNode");
            marker.transform.SetParent(transform, false);
            return marker.AddComponent<HUDRadiusNode>();
        }

        private void Release(HUDRadiusNode radiusNode)
        {
            if (radiusNode == null)
            {
                return;
            }

            radiusNode.Hide();
            pool.Push(radiusNode);
        }
    }
}
