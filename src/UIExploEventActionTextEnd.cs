using DG.Tweening;
using Mechanicus.Dungeon.Input;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Continue button of the closing message of an expedition. Pressing it once fades it out and
/// then reports that the message is acknowledged; later presses are ignored until it is
/// initialized again.
/// </summary>
public class UIExploEventActionTextEnd : UIStateButton {
    public TextMeshProUGUI choiceText;
    public Image imgButton;
    public Image imgSelected;
    public Image imgHighlighted;
    public GameObject buttonToSelect;

    private static readonly Color colorNormal = new Color(0.60784316f, 0.827451f, 0.84705883f);
    private static readonly Color colorHighlighted = new Color(0.84705883f, 1f, 1f);

    private bool didClick;

    /// <summary>
    /// Makes the button ready to be pressed; a text replaces its label, none keeps it.
    /// </summary>
    public void Initialize(string text = null) {
        didClick = false;

        if (choiceText != null) {
            if (text != null) {
                choiceText.text = text;
            }
            choiceText.DOKill();
            choiceText.alpha = 1f;
            choiceText.color = colorNormal;
        }

        if (imgButton != null) {
            imgButton.DOKill();
            imgButton.color = new Color(1f, 1f, 1f, 0f);
            imgButton.DOFade(1f, 0.5f);
        }

        SetActive(imgSelected, false);
        SetActive(imgHighlighted, false);

        // Removing before adding keeps one subscription when the button is initialized again.
        OnEnter -= PointerEnter;
        OnEnter += PointerEnter;
        OnExit -= PointerExit;
        OnExit += PointerExit;
        OnPressed -= PointerClick;
        OnPressed += PointerClick;
    }

    public void Select() {
        if (didClick) {
            return;
        }

        if (choiceText != null) {
            choiceText.color = colorHighlighted;
        }
        SetActive(imgHighlighted, true);
    }

    public void PointerEnter(STATE state) {
        if (didClick) {
            return;
        }

        FmodExtensions.SafePlayOneShotAttached(gameObject, "event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
        Select();
    }

    public void PointerExit() {
        if (didClick) {
            return;
        }

        if (choiceText != null) {
            choiceText.color = colorNormal;
        }
        SetActive(imgHighlighted, false);
    }

    public void PointerClick() {
        if (didClick) {
            return;
        }

        // The lock is set before the outro, so the message is acknowledged once.
        didClick = true;
        FmodExtensions.SafePlayOneShotAttached(gameObject, "event:/UI/UI_EXPLORATION/M_EXPLO_Bouton_Continue");
        SetActive(imgHighlighted, false);

        if (imgSelected == null) {
            InputEvents.OnDialogEventEndActionTriggered.Dispatch();
            return;
        }

        imgSelected.transform.DOKill();
        imgSelected.gameObject.SetActive(true);
        imgSelected.transform.localScale = Vector3.zero;
        imgSelected.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
            imgSelected.DOFade(0f, 0.1f);
            if (imgButton != null) {
                imgButton.DOFade(0f, 0.1f);
            }
            if (choiceText != null) {
                choiceText.DOFade(0f, 0.1f);
            }
            DOTween.Sequence().InsertCallback(0.1f, () => InputEvents.OnDialogEventEndActionTriggered.Dispatch());
        });
    }

    private static void SetActive(Graphic graphic, bool active) {
        if (graphic != null) {
            graphic.gameObject.SetActive(active);
        }
    }
}
