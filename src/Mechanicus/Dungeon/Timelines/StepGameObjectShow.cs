using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Activates the game object, and completes in the same frame.
    /// </summary>
    public class StepGameObjectShow : StepItem<GameObject>
    {
        public StepGameObjectShow(GameObject gameObject) : base(gameObject)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.SetActive(true);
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
