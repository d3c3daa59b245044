using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Lines drawn over the battle grid, such as a movement path or a blocked line of sight, each
    /// kept under its own id until hidden. Drawing under an id already shown replaces that line. A
    /// line can follow a node: its first point stays on the node, and the line goes when the node
    /// does.
    /// </summary>
    public class HUDLine : MonoBehaviour
    {
        private const string COLOR_PROPERTY = "_Color";

        /// <summary>
        /// One drawn line: its points (offset included), look and the node it follows.
        /// </summary>
        public class Line
        {
            public object id;
            public List<Vector3> points = new List<Vector3>();
            public Color color;
            public float width;
            public Vector3 offset;
            public Material material;
            public INode follow;
            public LineRenderer lineRenderer;
        }

        private readonly Dictionary<object, Line> lines = new Dictionary<object, Line>();

        /// <summary>
        /// The line HUD of the world HUD, added beside its object HUD when the scene has none;
        /// null outside a battle HUD.
        /// </summary>
        public static HUDLine Get()
        {
            if (HUDManager.HUDWorld == null)
            {
                return null;
            }

            HUDLine hud = HUDManager.HUDWorld.GetHud<HUDLine>();
            if (hud != null)
            {
                return hud;
            }

            HUDObject hudObject = HUDManager.HUDWorld.GetHud<HUDObject>();
            if (hudObject == null)
            {
                return null;
            }

            hud = hudObject.GetComponent<HUDLine>();
            if (hud == null)
            {
                hud = hudObject.gameObject.AddComponent<HUDLine>();
            }
            return hud;
        }

        public void Draw(object id, IList<Vector3> points, Color color, float width, Vector3 offset, Material material, INode follow = null)
        {
            if (id == null)
            {
                return;
            }

            Hide(id);

            Line line = new Line();
            line.id = id;
            line.color = color;
            line.width = width;
            line.offset = offset;
            line.material = material;
            line.follow = follow;
            if (points != null)
            {
                foreach (Vector3 point in points)
                {
                    line.points.Add(point + offset);
                }
            }

            GameObject lineObject = new GameObject("Line " + id);
            lineObject.transform.SetParent(transform, false);
            line.lineRenderer = lineObject.AddComponent<LineRenderer>();
            if (material != null)
            {
                line.lineRenderer.material = material;
                line.lineRenderer.material.SetColor(COLOR_PROPERTY, color);
            }

            lines[id] = line;
        }

        public void Hide(object id)
        {
            Line line;
            if (id == null || !lines.TryGetValue(id, out line))
            {
                return;
            }

            lines.Remove(id);
            if (line.lineRenderer != null)
            {
                Destroy(line.lineRenderer.gameObject);
            }
        }

        private void LateUpdate()
        {
            List<object> gone = null;
            foreach (Line line in lines.Values)
            {
                if (line.follow == null)
                {
                    continue;
                }

                if (line.follow.Get() == null)
                {
                    if (gone == null)
                    {
                        gone = new List<object>();
                    }
                    gone.Add(line.id);
                    continue;
                }

                if (line.points.Count > 0)
                {
                    line.points[0] = line.follow.Get().transform.position + line.offset;
                }
            }

            if (gone != null)
            {
                foreach (object id in gone)
                {
                    Hide(id);
                }
            }
        }
    }
}
