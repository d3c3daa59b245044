using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Destroys the game object (at the end of the frame, as the engine does), and completes in
    /// the same frame.
    /// </summary>
    public class StepGameObjectDestroy : StepItem<GameObject>
    {
        public StepGameObjectDestroy(GameObject gameObject) : base(gameObject)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            Object.Destroy(item);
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
