using UnityEngine;

namespace Mechanicus.Cutscenes
{
    /// <summary>
    /// Main controller of a cutscene: it starts its clips one after another and decides where the
    /// game goes once the cutscene is over.
    /// </summary>
    public abstract class Sequence : MonoBehaviour
    {
        /// <summary>
        /// Called when the last clip has ended by itself.
        /// </summary>
        public abstract void End();

        /// <summary>
        /// Called when the player holds the skip key long enough to leave the whole cutscene.
        /// </summary>
        public abstract void EndSkip();
    }
}
