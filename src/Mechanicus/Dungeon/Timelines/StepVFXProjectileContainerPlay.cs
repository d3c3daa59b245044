using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays a copy of a shot effect from a start to an end, by default from the source's centre
    /// to the target's centre. When the effect hits, the hit event is raised on the target node,
    /// and the hit end event when the impact is over, so the target's own steps waiting for them
    /// go on. The step completes at the hit end; the copy is destroyed when its play ends.
    /// </summary>
    public class StepVFXProjectileContainerPlay<T> : Step where T : VFX
    {
        readonly T prefab;
        readonly INode source;
        readonly INode target;
        readonly string hitEvent;
        readonly string hitEndEvent;

        Vector3? start;
        Vector3? end;

        T instance;
        bool hitEnded;

        public StepVFXProjectileContainerPlay(T prefab, INode source = null, INode target = null, string hitEvent = null, string hitEndEvent = null)
        {
            this.prefab = prefab;
            this.source = source;
            this.target = target;
            this.hitEvent = hitEvent;
            this.hitEndEvent = hitEndEvent;
        }

        public StepVFXProjectileContainerPlay<T> SetPosition(Vector3 start, Vector3 end)
        {
            this.start = start;
            this.end = end;
            return this;
        }

        public override void Start()
        {
            hitEnded = false;

            if (prefab == null)
            {
                RaiseEvent(hitEvent);
                RaiseEvent(hitEndEvent);
                hitEnded = true;
                return;
            }

            instance = Object.Instantiate(prefab);
            T played = instance;
            played.SetOnHit(() => RaiseEvent(hitEvent));
            played.SetOnHitEnd(() =>
            {
                RaiseEvent(hitEndEvent);
                hitEnded = true;
            });
            played.SetOnEnd(() =>
            {
                hitEnded = true;
                if (played != null)
                {
                    Object.Destroy(played.gameObject);
                }
            });

            played.PlayFromTo(start ?? GetCenter(source), end ?? GetCenter(target));
        }

        public override bool Update(float deltaTime)
        {
            return hitEnded;
        }

        public override void End()
        {

        }

        void RaiseEvent(string eventName)
        {
            if (target == null || string.IsNullOrEmpty(eventName))
            {
                return;
            }

            Node node = target.Get();
            if (node != null)
            {
                node.TriggerEvent(eventName);
            }
        }

        static Vector3 GetCenter(INode node)
        {
            if (node == null)
            {
                return Vector3.zero;
            }
            Node n = node.Get();
            return n != null ? n.GetCenterPosition() : Vector3.zero;
        }

        public override string ToString()
        {
            return base.ToString() + " vfx: " + (prefab != null ? prefab.name : "none") + " target: " + target;
        }
    }
}
