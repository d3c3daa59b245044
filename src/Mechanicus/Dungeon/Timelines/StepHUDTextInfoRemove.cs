/*
 * Removes the HUD element registered under an id from a HUD container when the step starts, and
 * completes on its first Update. The id has to be the same object or key that StepHUDTextInfoAdd
 * registered.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
namespace Mechanicus.Dungeon.Timelines
{
    public class StepHUDTextInfoRemove : Step
    {        
        UIHudContainer hudContainer;
        object id;

        public StepHUDTextInfoRemove(UIHudContainer hudContainer, object id)
        {
            this.hudContainer = hudContainer;
            this.id = id;
        }

        public override void Start()
        {
            hudContainer.Remove(id);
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
