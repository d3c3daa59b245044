/*
 * Sets a target GameObject active or inactive from the data for the button's state. Preview reuses
 * Begin so the inspector preview matches runtime, and End leaves the object unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    public class UiButtonEffectGameObject : UiButtonEffect<UiButtonEffectDataGameObject>
    {
        [SerializeField]   private GameObject gObject;
        [SerializeField]   private bool updateActive;

        protected override void Preview(UiButton.STATE state)
        {
            Begin(state);
        }

        protected override void Begin(UiButton.STATE state)
        {
            // If gObject is null -> return
            if (gObject == null)
                return;

            UiButtonEffectDataGameObject buttonUpdate = GetButtonUpdate(state);

            // Begin gObject
            if (updateActive)
                gObject.SetActive(buttonUpdate.active);
        }

        protected override void End(UiButton.STATE state)
        {

        }

        public void SetgObject()
        {
            // Transform.Find with a plain name searches only the parent's direct children; if none
            // is called GamepadHighlight, the .gameObject access throws.
            gObject = transform.parent.Find("GamepadHighlight").gameObject;
        }
    }
}
