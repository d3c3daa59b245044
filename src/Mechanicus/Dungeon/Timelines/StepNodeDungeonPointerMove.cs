using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Walks a squad marker of the exploration map through the points of a path at a speed in
    /// world units a second, turned the way it walks, and completes on the last point. The
    /// marker's map cell was already set; only its transform moves.
    /// </summary>
    public class StepNodeDungeonPointerMove : StepItem<NodeDungeonPointer>
    {
        readonly List<Vector3> path;
        readonly float speed;
        int index;

        public StepNodeDungeonPointerMove(NodeDungeonPointer pointer, List<Vector3> path, float speed) : base(pointer)
        {
            this.path = path != null ? new List<Vector3>(path) : new List<Vector3>();
            this.speed = speed;
        }

        public override void Start()
        {
            index = 0;
        }

        public override bool Update(float deltaTime)
        {
            if (item == null || path.Count == 0)
            {
                return true;
            }

            Transform transform = item.transform;
            if (speed <= 0f)
            {
                transform.position = path[path.Count - 1];
                return true;
            }

            float distance = speed * deltaTime;
            while (index < path.Count)
            {
                Vector3 position = transform.position;
                Vector3 point = path[index];
                float toPoint = Vector3.Distance(position, point);

                // Turned on the horizontal plane only, so the marker stays upright.
                Vector3 direction = point - position;
                direction.y = 0f;
                if (direction.sqrMagnitude > 1e-6f)
                {
                    transform.rotation = Quaternion.LookRotation(direction);
                }

                if (toPoint > distance)
                {
                    transform.position = position + (point - position) / toPoint * distance;
                    return false;
                }

                transform.position = point;
                distance -= toPoint;
                index++;
            }
            return true;
        }

        public override void End()
        {
            if (item != null && path.Count > 0)
            {
                item.transform.position = path[path.Count - 1];
            }
        }

        public override string ToString()
        {
            return base.ToString() + " points: " + path.Count + " speed: " + speed;
        }
    }
}
