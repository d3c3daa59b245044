/*
 * Button visual effect contract: preview a target state or apply an old-to-new transition.
 */
using UnityEngine;

namespace ZenveVik.GameSystems.Ui
{
    public interface IUiButtonEffect
    {
        void PreviewState(UiButton.STATE newState);
        void UpdateState(UiButton.STATE oldState, UiButton.STATE newState);
    }
}
