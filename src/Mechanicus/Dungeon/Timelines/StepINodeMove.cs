using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Moves the node's model through the points of a path at a speed in world units a second,
    /// and completes on the last point. Only the transform moves: the game position was already
    /// set. A speed of zero or less puts the model on the last point at once.
    /// </summary>
    public class StepINodeMove : StepItem<INode>
    {
        readonly List<Vector3> path;
        readonly float speed;
        int index;

        public StepINodeMove(INode node, List<Vector3> path, float speed) : base(node)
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
            Transform transform = GetTransform();
            if (transform == null || path.Count == 0)
            {
                return true;
            }

            if (speed <= 0f)
            {
                transform.position = path[path.Count - 1];
                return true;
            }

            // The distance of the frame may cover several points of the path.
            float distance = speed * deltaTime;
            while (index < path.Count)
            {
                Vector3 position = transform.position;
                Vector3 point = path[index];
                float toPoint = Vector3.Distance(position, point);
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
            // A step ended early still leaves the model where the game puts it.
            Transform transform = GetTransform();
            if (transform != null && path.Count > 0)
            {
                transform.position = path[path.Count - 1];
            }
        }

        Transform GetTransform()
        {
            if (item == null)
            {
                return null;
            }
            Node node = item.Get();
            return node != null ? node.transform : null;
        }

        public override string ToString()
        {
            return base.ToString() + " points: " + path.Count + " speed: " + speed;
        }
    }
}
