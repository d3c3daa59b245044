using DG.Tweening;
using I2.Loc;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

/// <summary>
/// Text choice button: Initialize fills in the translated label and the key number, plays an
/// entrance animation and, when the setting allows it, adds reward icons. Hovering highlights it
/// and shows its description on the parent panel; clicking sets the shared click flag, plays a
/// scale and fade, and dispatches the choice when the text fade ends.
/// </summary>
public class UIExploEventActionText : Mechanicus.Dungeon.UI.UIExploEventAction {
    public TextMeshProUGUI choiceText;
    public RectTransform container;
    public Image imgButton;
    public Image imgSelected;
    public Image imgHighlighted;
    public TextMeshProUGUI txtKeybinding;

    [SerializeField]
    private Mechanicus.Dungeon.UI.UIExploEventActionRewardIcon prefabActionReward;
    
    [SerializeField]
    private CanvasGroup containerActionReward;

    public override void Initialize(DungeonEventDialogActionInfo dungeonEventDialogActionInfo, int index) {
        didClick = false;
        this.dungeonEventDialogActionInfo = dungeonEventDialogActionInfo;
        choiceText.text = I2LocalizationManager.TranslateAndFormat(dungeonEventDialogActionInfo.name, new object[0]);
        // Inactive choices are drawn grey; the hover and click handlers also ignore them.
        choiceText.color = (!dungeonEventDialogActionInfo.isActive) ? Color.gray : Color.white;

        if (txtKeybinding != null) {
            txtKeybinding.text = index.ToString();
        }

        imgSelected.gameObject.SetActive(false);
        imgHighlighted.gameObject.SetActive(false);
        // The label is hidden until the button fade completes, then shown by the OnComplete below.
        choiceText.gameObject.SetActive(false);

        imgSelected.DOKill();
        choiceText.DOKill();
        container.DOKill();

        // Slides up 50 units into place over 0.5 s.
        container.anchoredPosition = new Vector2(0f, -50f);
        container.DOAnchorPosY(0f, 0.5f, false);

        imgButton.DOKill();
        imgButton.color = new Color(1f, 1f, 1f, 0f);
        imgButton.DOFade(1f, 0.5f).OnComplete(() => {
            choiceText.gameObject.SetActive(true);
        });

        containerActionReward.DOKill();
        containerActionReward.alpha = 0f;
        containerActionReward.DOFade(1f, 1f);

        // Removing each handler before adding it keeps a reused button from running the same
        // handler twice.
        OnEnter -= PointerEnter;
        OnEnter += PointerEnter;
        OnExit -= PointerExit;
        OnExit += PointerExit;
        OnPressed -= PointerClick;
        OnPressed += PointerClick;

        // Clears icons from a previous Initialize; Unity destroys them at the end of the frame.
        foreach (Transform transform in containerActionReward.transform) {
            Destroy(transform.gameObject);
        }

        // Reward icons appear only when the enhanced exploration setting is on.
        if (!SaveManager.Get().dataArk.Settings.EnhancedExploration) {
            return;
        }

        foreach (Sprite icon in dungeonEventDialogActionInfo.GetEventActionRewardIcons()) {
            Mechanicus.Dungeon.UI.UIExploEventActionRewardIcon uiExploEventActionActionRewardIcon = Instantiate(prefabActionReward, containerActionReward.transform);
            uiExploEventActionActionRewardIcon.icon.sprite = icon;
        }
    }

    /// <summary>
    /// Highlights the label and shows this choice's description on the parent UIExploEvent.
    /// </summary>
    public void Select() {
        choiceText.color = new Color(0.84705883f, 1f, 1f);
        imgHighlighted.gameObject.SetActive(true);
        GetComponentInParent<Mechanicus.Dungeon.UI.UIExploEvent>().DisplayActionDescription(dungeonEventDialogActionInfo.GetDescription());
    }

    public void PointerEnter(STATE state) {
        if (UIExploEventAction.didClick) {
            return;
        }

        if (!dungeonEventDialogActionInfo.isActive) {
            return;
        }

        FmodExtensions.SafePlayOneShotAttached(base.gameObject, "event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");

        Select();
    }

    /// <summary>
    /// Restores the idle label colour and fades out the parent's description.
    /// </summary>
    public void PointerExit() {
        if (UIExploEventAction.didClick) {
            return;
        }

        if (!dungeonEventDialogActionInfo.isActive) {
            return;
        }

        choiceText.color = new Color(0.60784316f, 0.827451f, 0.84705883f);
        imgHighlighted.gameObject.SetActive(false);
        base.GetComponentInParent<Mechanicus.Dungeon.UI.UIExploEvent>().HideActionDescription();
    }

    /// <summary>
    /// Order: hide the description, lock every button through the shared flag, then scale the
    /// selected image from 0 to 1 over 0.25 s, fade all parts over 0.1 s, and dispatch when the
    /// label fade finishes, about 0.35 s after the click.
    /// </summary>
    public void PointerClick() {
        if (UIExploEventAction.didClick) {
            return;
        }

        if (!dungeonEventDialogActionInfo.isActive) {
            return;
        }
        base.GetComponentInParent<Mechanicus.Dungeon.UI.UIExploEvent>().HideActionDescription();
        UIExploEventAction.didClick = true;
        FmodExtensions.SafePlayOneShotAttached(base.gameObject, GetSoundEvent());
        imgHighlighted.gameObject.SetActive(false);

        imgSelected.transform.DOKill();
        imgSelected.gameObject.SetActive(true);
        imgSelected.transform.localScale = Vector3.zero;
        imgSelected.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
            imgSelected.DOKill();
            imgButton.DOKill();
            choiceText.DOKill();
            containerActionReward.DOKill();

            imgSelected.DOFade(0f, 0.1f);
            imgButton.DOFade(0f, 0.1f);
            choiceText.DOFade(0f, 0.1f).OnComplete(() => {
                InputEvents.OnDialogEventActionTriggered.Dispatch(dungeonEventDialogActionInfo);
            });
            containerActionReward.DOFade(0f, 0.1f);
        });
    }
}
