using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Button with four visual states driven by the pointer. State changes are reported through
/// OnChangeState, which the UIStateButtonEffect components on the same object follow. Enter, exit,
/// click and press events are raised whatever the state, so listeners check for DISABLE
/// themselves.
/// </summary>
public class UIStateButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public enum STATE
    {
        NORMAL,
        HIGHLIGHT,
        PRESSED,
        DISABLE
    }

    [SerializeField]
    private STATE currentState = STATE.NORMAL;

    private bool isPointerInside;
    private bool isHighlightForced;

    /// <summary>
    /// Raised with the new state each time it changes.
    /// </summary>
    public event Action<STATE> OnChangeState;

    /// <summary>
    /// Raised when the pointer enters, with the state the button shows from then on.
    /// </summary>
    public event Action<STATE> OnEnter;
    public event Action OnExit;

    /// <summary>
    /// OnClicked is raised by a left click only; OnPressed by a left click and by TriggerPress,
    /// which gamepad controls call.
    /// </summary>
    public event Action OnClicked;
    public event Action OnPressed;

    /// <summary>
    /// Drops every listener of OnPressed, so a reused button does not call the ones of before.
    /// </summary>
    public void CleanOnPressed()
    {
        OnPressed = null;
    }

    public STATE state
    {
        get { return currentState; }
    }

    public bool IsHighlightForced
    {
        get { return isHighlightForced; }
    }

    /// <summary>
    /// Sends the current state once, so effects added in the scene start in step with it.
    /// </summary>
    protected virtual void Start()
    {
        RaiseChangeState();
    }

    public void SetState(STATE newState)
    {
        if (currentState == newState)
        {
            return;
        }

        currentState = newState;
        RaiseChangeState();
    }

    public void Enable()
    {
        if (currentState != STATE.DISABLE)
        {
            return;
        }

        SetState(isHighlightForced || isPointerInside ? STATE.HIGHLIGHT : STATE.NORMAL);
    }

    public void Disable()
    {
        SetState(STATE.DISABLE);
    }

    /// <summary>
    /// Keeps the button highlighted until ReleaseHighlight, whatever the pointer does.
    /// </summary>
    public void ForceHighlight()
    {
        isHighlightForced = true;
        SetState(STATE.HIGHLIGHT);
    }

    public void ReleaseHighlight()
    {
        if (!isHighlightForced)
        {
            return;
        }

        isHighlightForced = false;
        if (currentState == STATE.HIGHLIGHT && !isPointerInside)
        {
            SetState(STATE.NORMAL);
        }
    }

    public void TriggerPress()
    {
        if (OnPressed != null)
        {
            OnPressed();
        }
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        isPointerInside = true;
        if (currentState == STATE.NORMAL)
        {
            SetState(STATE.HIGHLIGHT);
        }

        if (OnEnter != null)
        {
            OnEnter(currentState);
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        isPointerInside = false;
        if ((currentState == STATE.HIGHLIGHT || currentState == STATE.PRESSED) && !isHighlightForced)
        {
            SetState(STATE.NORMAL);
        }
        else if (currentState == STATE.PRESSED)
        {
            SetState(STATE.HIGHLIGHT);
        }

        if (OnExit != null)
        {
            OnExit();
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        if (currentState != STATE.DISABLE)
        {
            SetState(STATE.PRESSED);
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        if (currentState != STATE.PRESSED)
        {
            return;
        }

        SetState(isPointerInside || isHighlightForced ? STATE.HIGHLIGHT : STATE.NORMAL);
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        if (OnClicked != null)
        {
            OnClicked();
        }

        TriggerPress();
    }

    private void RaiseChangeState()
    {
        if (OnChangeState != null)
        {
            OnChangeState(currentState);
        }
    }
}
