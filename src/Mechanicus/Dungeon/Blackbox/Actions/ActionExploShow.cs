using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The exploration comes back after a battle. With setCameraPosition the exploration camera
    /// is first put on position at once. Unless SetShowExploration(false) is called, the map, the
    /// exploration camera and the interface of the exploration (with the awakening meter while
    /// the awakening counts) are shown again; without it the exploration stays out of view, as
    /// when a cinematic camera films the battle room instead.
    /// </summary>
    public class ActionExploShow : Action
    {
        private readonly bool setCameraPosition;
        private readonly Vector3 position;

        private bool showExploration = true;

        public ActionExploShow(bool setCameraPosition, Vector3 position)
        {
            this.setCameraPosition = setCameraPosition;
            this.position = position;
        }

        public ActionExploShow SetShowExploration(bool showExploration)
        {
            this.showExploration = showExploration;
            return this;
        }

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            bool hasCamera = DungeonManager.engine3D != null && DungeonManager.engine3D.containerCamera != null;

            // A speed of 0 puts the camera there with no travel.
            if (setCameraPosition && hasCamera)
            {
                AppendStep(new StepCameraCenter(DungeonManager.engine3D.containerCamera, position, 0f, 0f));
            }

            if (!showExploration)
            {
                return;
            }

            if (DungeonManager.mapContainer != null)
            {
                AppendStep(new StepGameObjectShow(DungeonManager.mapContainer.gameObject));
            }

            if (hasCamera)
            {
                AppendStep(new StepGameObjectShow(DungeonManager.engine3D.containerCamera.gameObject));
            }

            AppendStep(new StepUIExploControlShow());
            if (SearchDungeonConstraints.AwakeningGaugeActive())
            {
                AppendStep(new StepUIDungeonAwakeShow());
            }
        }

        public override string ToString()
        {
            return base.ToString() + " camera: " + (setCameraPosition ? position.ToString() : "kept") + " show: " + showExploration;
        }
    }
}
