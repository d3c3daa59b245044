using UnityEngine;

/// <summary>
/// Base for components that react to the UIStateButton on the same object. The button is looked
/// up on first use and its state changes are passed to OnStateChanged from then on.
/// </summary>
[RequireComponent(typeof(UIStateButton))]
public class UIStateButtonEffect : MonoBehaviour
{
    private UIStateButton button;

    public UIStateButton Button
    {
        get
        {
            if (button == null)
            {
                button = GetComponent<UIStateButton>();
                if (button != null)
                {
                    button.OnChangeState += OnStateChanged;
                }
            }
            return button;
        }
    }

    protected virtual void Awake()
    {
        if (Button != null)
        {
            OnStateChanged(Button.state);
        }
    }

    /// <summary>
    /// Applies the button's current state again, for example after the effect's targets changed.
    /// </summary>
    public void ApplyCurrentState()
    {
        if (Button != null)
        {
            OnStateChanged(Button.state);
        }
    }

    /// <summary>
    /// Called with each new state of the button. Subclasses change their visuals here.
    /// </summary>
    protected virtual void OnStateChanged(UIStateButton.STATE state)
    {
    }
}
