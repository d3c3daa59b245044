/*
 * Abstract base for the choices in a dungeon event dialog. Each subclass creates the task that
 * carries out the choice and reports a priority number, a TYPE category, an optional reward icon
 * and an optional description. The default can-execute task is TaskEventActionCanExecuteTrue.
 * GetActions expands reward factories into the actions they produce, and the extension methods
 * answer whether an action, or a factory's flags, include a given kind of reward.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public abstract class DungeonEventDialogAction
    {
        public enum TYPE
        {
            NEUTRAL = 0,
            BONUS,
            MALUS,
            FIGHT,
            DAMAGED,
            CINEMATIC
        }

        public enum ROOMTILE_REVEAL
        {
            NONE,
            ALL,
            NEIGHBORS
        }

        /// <summary>
        /// Each implementation here returns a new task object built around this action.
        /// </summary>
        public abstract ITaskDialogActionTrigger GetTaskTrigger();

        public virtual ITaskDialogActionCanExecute GetTaskCanExecute()
        {
            return new TaskEventActionCanExecuteTrue();
        }

        public abstract int GetPriorityLevel();

        public abstract TYPE GetActionType();

        [CanBeNull]
        public abstract UnityEngine.Sprite GetEventActionRewardIcon();

        [CanBeNull]
        public abstract string GetActionDescription();

        /// <summary>
        /// Lazy iterator: nothing runs until enumeration. It expands one level only, so actions a
        /// factory yields pass through as they are, even if they are factories themselves.
        /// </summary>
        public static IEnumerable<DungeonEventDialogAction> GetActions(IEnumerable<DungeonEventDialogAction> actions)
        {
            foreach (var dialogAction in actions)
            {
                if (dialogAction is DungeonEventDialogActionRewardFactory factory)
                {
                    foreach (var action in factory.GetActions())
                    {
                        yield return action;
                    }
                }
                else
                {
                    yield return dialogAction;
                }
            }
        }
    }

    /// <summary>
    /// Each check matches the concrete reward class directly or, for a reward factory, the matching
    /// has flag; any other action gives false.
    /// </summary>
    public static class DungeonEventDialogActionExtensions
    {
        public static bool HasCognitionReward(this DungeonEventDialogAction action)
        {
            if (action is DungeonEventDialogActionRewardCognitionPoint)
            {
                return true;
            }

            if (action is DungeonEventDialogActionRewardFactory v && v.hasCognition)
            {
                return true;
            }

            return false;
        }

        public static bool HasDataReward(this DungeonEventDialogAction action)
        {
            if (action is DungeonEventDialogActionRewardData)
            {
                return true;
            }

            if (action is DungeonEventDialogActionRewardFactory v && v.hasData)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Covers both the single heal and the group heal, and a factory with either flag set.
        /// </summary>
        public static bool HasHealReward(this DungeonEventDialogAction action)
        {
            if (action is DungeonEventDialogActionRewardHeal ||
                action is DungeonEventDialogActionRewardHealGroup)
            {
                return true;
            }

            if (action is DungeonEventDialogActionRewardFactory v)
            {
                if (v.hasHeal || v.hasHealGroup)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool HasReduiceAwakeningReward(this DungeonEventDialogAction action)
        {
            if (action is DungeonEventDialogActionRewardReduceAwakening)
            {
                return true;
            }

            if (action is DungeonEventDialogActionRewardFactory v && v.hasReduiceAwakening)
            {
                return true;
            }

            return false;
        }
    }
}
