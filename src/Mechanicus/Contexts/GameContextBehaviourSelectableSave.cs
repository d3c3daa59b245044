/*
 * Remembers the UI selection when its context is disabled and restores it when the context is
 * enabled again. Disable stores the EventSystem's current selection. Enable selects that object
 * again or, if ControllerManager no longer treats it as valid, the nearest valid selectable.
 * RemoveLayer forgets the stored object. frameToWait is passed unchanged to every
 * SetSelectedObject call.
 */
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Contexts
{
    public class GameContextBehaviourSelectableSave : GameContextBehaviour
    {
        [ShowInInspector]
        private GameObject selectable;
        [ShowInInspector]
        private int frameToWait;

        public GameContextBehaviourSelectableSave(int frameToWait = 0)
        {
            this.frameToWait = frameToWait;
        }

        public override void Enable(GameContextSystem.INDEX index)
        {
            // Nothing happens on the first Enable, after RemoveLayer, or when the stored object
            // has no Selectable, so the current selection stays as it is.
            if (selectable == null) return;

            var s = selectable.GetComponent<Selectable>();

            if (s == null) return;

            // For example, if the saved button has been hidden, the valid selectable closest in
            // world distance to its position is chosen; on equal distances the first one found is
            // kept because the comparison is strict.
            if (!ControllerManager.IsSelectableValid(selectable))
            {
                Selectable closest = null;

                if (Selectable.allSelectables != null && Selectable.allSelectables.Count > 0)
                {
                    float minDistance = float.MaxValue;

                    // The guard above checks Selectable.allSelectables, but the loop walks
                    // ControllerManager.GetAllSelectables(); if none of those is valid, closest
                    // stays null and nothing gets selected.
                    foreach (var currentSelectable in ControllerManager.GetAllSelectables())
                    {
                        if (!ControllerManager.IsSelectableValid(currentSelectable.gameObject)) continue;

                        var distance = Vector3.Distance(s.transform.position, currentSelectable.transform.position);

                        if (distance < minDistance)
                        {
                            minDistance = distance;
                            closest = currentSelectable;
                        }
                    }
                }

                if (closest != null)
                {
                    ControllerManager.SetSelectedObject(closest.gameObject, frameToWait);
                }
            }
            else
            {
                ControllerManager.SetSelectedObject(selectable, frameToWait);
            }
        }

        public override void Disable(GameContextSystem.INDEX index)
        {
            if (EventSystem.current != null)
            {
                // This overwrites the stored object even when nothing is selected, and a null
                // value makes the next Enable do nothing.
                selectable = EventSystem.current.currentSelectedGameObject;
            }
        }

        public override void RemoveLayer()
        {
            selectable = null;
        }
    }
}
