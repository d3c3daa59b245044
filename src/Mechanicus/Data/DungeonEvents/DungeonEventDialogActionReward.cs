/*
 * Abstract base for reward actions. Priority comes from a serialized field that subclasses set in
 * their constructors, and subclasses decide CanReward and which inspector fields show.
 */
using Mechanicus.Config;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable, HideReferenceObjectPicker, HideLabel]
    public abstract class DungeonEventDialogActionReward : DungeonEventDialogAction
    {
        [HideInInspector, SerializeField]
        protected int priorityLevel;

        /// <summary>
        /// Read from GameplayConfig on every access, not stored.
        /// </summary>
        protected float Quality => GameplayConfig.GetEventRewardQuality();

        /// <summary>
        /// Shown in the inspector only when ShowMultiplier returns true.
        /// </summary>
        [SerializeField, ShowIf("ShowMultiplier")]
        protected float multiplier = 1;

        public override int GetPriorityLevel()
        {
            return priorityLevel;
        }

        public abstract bool CanReward();

        protected virtual bool ShowQuality()
        {
            return true;
        }

        protected virtual bool ShowMultiplier()
        {
            return true;
        }

        protected virtual void AfterMultiplier()
        {
        }
    }
}
