/*
 * Keeps the Localize component on the same GameObject current when the input device changes.
 * Enabling it relocalizes once and subscribes to ControllerManager's controller-type event, and
 * each event relocalizes again. Disabling it unsubscribes from the static event, so a disabled or
 * destroyed object is no longer called.
 */
using Mechanicus.Dungeon.Data.Libraries;
using I2.Loc;
using UnityEngine;

namespace Mechanicus.Config.I2Localization
{
    [RequireComponent(typeof(Localize))]
    public class I2LocalizationControllerReLocalize : MonoBehaviour
    {
        private Localize localize;

        private Localize Localize
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed component as null, so the
                // lookup repeats instead of returning a dead reference.
                if (localize == default)
                {
                    localize = GetComponent<Localize>();
                }

                return localize;
            }
        }

        // <summary> 
        // LifeCycle API
        // </summary>
        private void OnEnable()
        {
            Localize.OnLocalize(true);
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
        }

        private void OnDisable()
        {
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }

        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            Localize.OnLocalize(true);
        }
    }
}
