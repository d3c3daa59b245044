/*
 * The points are added through a TaskNodePlayerTacticalPointAdd sub-task that acts on the bound
 * player.
 */
using System;
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.Canticles
{
    /// <summary>
    /// Gives cognition points to the singing player.
    /// </summary>
    [Serializable]
    public class TaskCanticleExecuteCognitionGain : TaskCanticleExecute
    {
        public int cognitionPoints = 1;

        protected override IEnumerator OnExecute()
        {
            // A value of zero or less adds nothing, so the player never loses points.
            if (cognitionPoints <= 0)
            {
                yield break;
            }

            yield return Execute(new TaskNodePlayerTacticalPointAdd(nodePlayer, cognitionPoints));
        }
    }
}
