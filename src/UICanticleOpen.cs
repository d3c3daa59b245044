/*
 * Button that opens the canticle list. Refresh writes the count into the label and overrides the
 * UiButton to DISABLED when the count is 0, clearing the override otherwise. Pressed dispatches
 * the open event.
 */
using ZenveVik.GameSystems.Ui;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using TMPro;
using UnityEngine;

public class UICanticleOpen : MonoBehaviour, IUIElement
{
    #region Editor
    public TextMeshProUGUI label = null;
    #endregion
    private UiButton refButton = null;
    protected UiButton Button
    {
        get
        {
            // The component is fetched on first access and cached, so the lookup runs again only
            // if the cached reference becomes null.
            if (refButton == null)
            {
                refButton = GetComponent<UiButton>();
            }
            return refButton;
        }
    }


    public void Refresh(int nbCanticles)
    {
        label.text = nbCanticles.ToString();
        if(nbCanticles == 0)
        {
            Button.SetOverridedState(UiButton.STATE.DISABLED);
        }
        else
        {
            Button.SetOverridedState(null);
        }
    }

    public void Pressed()
    {
        InputEvents.OnCanticleOpenTriggered.Dispatch();
    }
    #region IUIElement
    public void Initialize()
    {
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion

}
