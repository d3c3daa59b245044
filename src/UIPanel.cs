using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Panel that fades its CanvasGroup in on Open and out on Close. Open activates the object; Close
/// only fades it, so a caller that wants it gone deactivates it after an instant Close. While
/// active is false, Open and Close are ignored.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public enum STATE
    {
        CLOSE,
        OPENING,
        OPEN,
        CLOSING
    }

    [SerializeField]
    protected CanvasGroup canvasGroup;
    [SerializeField]
    protected float fadeDuration = 0.25f;

    public bool active = true;

    /// <summary>
    /// Raised after Open or Close has started, with the instant flag given to them.
    /// </summary>
    public event Action<bool> OnOpen;
    public event Action<bool> OnClose;

    private bool hasState;
    private STATE currentState;

    /// <summary>
    /// Until the first Open or Close, a panel whose object is active counts as open.
    /// </summary>
    public STATE state
    {
        get
        {
            if (!hasState)
            {
                return gameObject.activeSelf ? STATE.OPEN : STATE.CLOSE;
            }
            return currentState;
        }
        private set
        {
            hasState = true;
            currentState = value;
        }
    }

    public RectTransform RectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }

    protected CanvasGroup Group
    {
        get
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
                if (canvasGroup == null)
                {
                    canvasGroup = gameObject.AddComponent<CanvasGroup>();
                }
            }
            return canvasGroup;
        }
    }

    public virtual void Open(bool instant = false)
    {
        if (!active)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        CanvasGroup group = Group;
        group.DOKill();
        if (instant || fadeDuration <= 0f)
        {
            group.alpha = 1f;
            state = STATE.OPEN;
        }
        else
        {
            state = STATE.OPENING;
            group.DOFade(1f, fadeDuration).OnComplete(() => state = STATE.OPEN);
        }

        if (OnOpen != null)
        {
            OnOpen(instant);
        }
    }

    public virtual void Close(bool instant = false)
    {
        if (!active)
        {
            return;
        }

        CanvasGroup group = Group;
        group.DOKill();
        // A fade needs the object running; an inactive panel is closed at once.
        if (instant || fadeDuration <= 0f || !gameObject.activeInHierarchy)
        {
            group.alpha = 0f;
            state = STATE.CLOSE;
        }
        else
        {
            state = STATE.CLOSING;
            group.DOFade(0f, fadeDuration).OnComplete(() => state = STATE.CLOSE);
        }

        if (OnClose != null)
        {
            OnClose(instant);
        }
    }
}
