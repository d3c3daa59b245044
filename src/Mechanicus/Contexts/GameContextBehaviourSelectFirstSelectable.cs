/*
 * Context behaviour that asks ControllerManager to pick a selection on Enable; Disable and
 * RemoveLayer are empty, so it neither saves nor restores any selection.
 */
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Contexts
{
    public class GameContextBehaviourSelectFirstSelectable : GameContextBehaviour
    {
        public GameContextBehaviourSelectFirstSelectable()
        {
        }

        public override void Enable(GameContextSystem.INDEX index)
        {
            ControllerManager.AutoSelectObject();
        }

        public override void Disable(GameContextSystem.INDEX index)
        {
        }

        public override void RemoveLayer()
        {
        }
    }
}
