/*
 * Deactivates the game object in Start, and Update returns true on its first call, so the step
 * never waits.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Deactivates the game object, and completes in the same frame.
    /// </summary>
    public class StepGameObjectHide : StepItem<GameObject>
    {
        public StepGameObjectHide(GameObject gameObject) : base(gameObject)
        {
        }

        public override void Start()
        {
            // A missing or already destroyed object is skipped, and the step still completes.
            if (item == null)
            {
                return;
            }
            item.SetActive(false);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }
    }
}
