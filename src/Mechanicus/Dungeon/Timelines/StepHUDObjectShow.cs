using Mechanicus.Dungeon.HUD;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Places a copy of the prefab in the world HUD under an id, at position, turned toward lookAt
    /// and scaled, until StepHUDObjectHide with the same id, such as the marker where a line of
    /// sight is blocked. Completes at once.
    /// </summary>
    public class StepHUDObjectShow : Step
    {
        private readonly object id;
        private readonly GameObject prefab;
        private readonly Vector3 position;
        private readonly Vector3 lookAt;
        private readonly Vector3 scale;

        public StepHUDObjectShow(object id, GameObject prefab, Vector3 position, Vector3 lookAt, Vector3 scale)
        {
            this.id = id;
            this.prefab = prefab;
            this.position = position;
            this.lookAt = lookAt;
            this.scale = scale;
        }

        public override void Start()
        {
            if (HUDManager.HUDWorld == null || prefab == null)
            {
                return;
            }

            HUDObject hud = HUDManager.HUDWorld.GetHud<HUDObject>();
            if (hud != null)
            {
                hud.Show(id, prefab, position, lookAt, scale);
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
            return base.ToString() + " id: " + id + " position: " + position;
        }
    }
}
