using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Builds the deployment panel for the units that can be placed, bound to the deployment
    /// task's callbacks, and raises the action bar above it. Completes at once. The fields are set
    /// with an object initializer by the deployment task.
    /// </summary>
    public class StepUIBattleDeployShow : Step
    {
        public IEnumerable<INodePlayable> playables;
        public Action<INodePlayable> onSelect;
        public Action<INodePlayable> onRemove;
        public Action onStart;
        public bool forReinforcement;
        public bool freeCognition;

        /// <summary>
        /// In preview the list only shows and the fight cannot be started.
        /// </summary>
        public bool forPreview;

        public override void Start()
        {
            UIManager.GetUI<UIBattleDeploy>().Setup(playables, onSelect, onRemove, onStart, forReinforcement, freeCognition);
            UIManager.GetUI<UIControl>().ShowDeployment(forPreview);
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
