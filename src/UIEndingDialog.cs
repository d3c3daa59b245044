/*
 * A full-screen fade dialog that starts hidden on Awake. Begin fades the group in over two seconds
 * and forces the intro text to show. End fades it out and deactivates the object when the fade is
 * done.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;

// -------------------------------------------------------------------------
public class UIEndingDialog : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup fade;

    [SerializeField]
    private UIProgressiveFadingText introText;

    // -------------------------------------------------------------------------
    void Awake()
    {
        this.gameObject.SetActive(false);
    }

    // -------------------------------------------------------------------------
    public void Begin()
    {
        this.gameObject.SetActive(true);

        fade.alpha = 0;

        // Killing running tweens first stops an earlier fade from fighting the new one.
        fade.DOKill();
        fade.DOFade(1, 2f);

        introText.ForceShow();
    }

    // -------------------------------------------------------------------------
    public void End()
    {
        fade.DOKill();
        fade.DOFade(0, 2f).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
