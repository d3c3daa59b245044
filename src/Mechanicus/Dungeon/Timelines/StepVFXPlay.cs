using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays a copy of the effect prefab at a position, turned towards a direction when one is
    /// given, and completes in the same frame while the effect plays on; the copy is destroyed
    /// when its play ends. A scale and a parent to follow may be set before the step plays.
    /// </summary>
    public class StepVFXPlay<T> : Step where T : VFX
    {
        readonly T prefab;
        readonly Vector3 position;
        readonly Vector3? direction;

        Vector3? scale;
        Transform parent;

        T instance;

        public StepVFXPlay(T prefab, Vector3 position, Vector3? direction = null)
        {
            this.prefab = prefab;
            this.position = position;
            this.direction = direction;
        }

        public StepVFXPlay<T> SetScale(Vector3 scale)
        {
            this.scale = scale;
            return this;
        }

        /// <summary>
        /// The effect follows the parent once placed.
        /// </summary>
        public StepVFXPlay<T> SetParent(Transform parent)
        {
            this.parent = parent;
            return this;
        }

        public override void Start()
        {
            if (prefab == null)
            {
                return;
            }

            instance = Object.Instantiate(prefab);
            T played = instance;
            played.SetOnEnd(() =>
            {
                if (played != null)
                {
                    Object.Destroy(played.gameObject);
                }
            });

            if (parent != null)
            {
                played.SetParent(parent);
            }
            if (scale.HasValue)
            {
                played.SetScale(scale.Value);
            }

            if (direction.HasValue)
            {
                played.Play(position, direction.Value);
            }
            else
            {
                played.Play(position);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " vfx: " + (prefab != null ? prefab.name : "none") + " at: " + position;
        }
    }
}
