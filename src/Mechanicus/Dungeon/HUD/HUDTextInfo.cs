/*
 * Set methods write a line's text and colour, and Show methods switch the line on at full alpha
 * and start its timer in remaining. Update counts each running timer down by the frame time and,
 * once it reaches zero, hands the line to FadeOutLine, which tweens its alpha to zero with DOTween
 * and then switches it off. Each line's index selects both its timer slot and its text field
 * through GetLine.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Floating text box over a unit or a button, made of independent lines: three plain lines,
    /// three damage lines (physical, energetic, health) and the dead and friendly fire marks. Each
    /// line is shown for a duration, or until hidden when the duration is negative. Hide fades the
    /// lines out; ForceHide removes them at once. The object itself stays active, so it can still
    /// be found among the active children.
    /// </summary>
    public class HUDTextInfo : MonoBehaviour
    {
        /// <summary>
        /// These indices are the slots of remaining and the cases of GetLine, so they must run from
        /// 0 to 5 to match the six entries of the array.
        /// </summary>
        private const int LINE_1 = 0;
        private const int LINE_2 = 1;
        private const int LINE_3 = 2;
        private const int LINE_PHYSICAL = 3;
        private const int LINE_ENERGETIC = 4;
        private const int LINE_HEALTH = 5;

        [SerializeField]
        private TextMeshProUGUI txtLine1;
        [SerializeField]
        private TextMeshProUGUI txtLine2;
        [SerializeField]
        private TextMeshProUGUI txtLine3;
        [SerializeField]
        private TextMeshProUGUI txtLinePhysical;
        [SerializeField]
        private TextMeshProUGUI txtLineEnergetic;
        [SerializeField]
        private TextMeshProUGUI txtLineHealth;
        [SerializeField]
        private GameObject deadMark;
        [SerializeField]
        private GameObject friendlyFireMark;
        [SerializeField]
        private float fadeDuration = 0.2f;

        /// <summary>
        /// Time left before each line hides; negative while a line stays until hidden.
        /// </summary>
        private readonly float[] remaining = { -1f, -1f, -1f, -1f, -1f, -1f };

        /// <summary>
        /// Starts with every line off, every timer stopped and both marks hidden, with no fade.
        /// </summary>
        public void Initialize()
        {
            ForceHide();
        }

        public void SetLine1(string text, Color color)
        {
            SetText(LINE_1, text, color);
        }

        public void SetLine2(string text, Color color)
        {
            SetText(LINE_2, text, color);
        }

        public void SetLine3(string text, Color color)
        {
            SetText(LINE_3, text, color);
        }

        public void SetLinePhysical(string text, Color color)
        {
            SetText(LINE_PHYSICAL, text, color);
        }

        public void SetLineEnergetic(string text, Color color)
        {
            SetText(LINE_ENERGETIC, text, color);
        }

        public void SetLineHealth(string text, Color color)
        {
            SetText(LINE_HEALTH, text, color);
        }

        /// <summary>
        /// A negative duration keeps the line until Hide or ForceHide. For example, ShowLine1(2f)
        /// makes Update fade the line once two seconds of frame time have passed.
        /// </summary>
        public void ShowLine1(float duration = -1f)
        {
            ShowLine(LINE_1, duration);
        }

        public void ShowLine2(float duration = -1f)
        {
            ShowLine(LINE_2, duration);
        }

        public void ShowLine3(float duration = -1f)
        {
            ShowLine(LINE_3, duration);
        }

        public void ShowLineDamagePhysical(float duration = -1f)
        {
            ShowLine(LINE_PHYSICAL, duration);
        }

        public void ShowLineDamageEnergetic(float duration = -1f)
        {
            ShowLine(LINE_ENERGETIC, duration);
        }

        public void ShowLineDamageHealth(float duration = -1f)
        {
            ShowLine(LINE_HEALTH, duration);
        }

        public void SetDead(bool dead)
        {
            if (deadMark != null)
            {
                deadMark.SetActive(dead);
            }
        }

        public void SetFriendlyFire(bool friendlyFire)
        {
            if (friendlyFireMark != null)
            {
                friendlyFireMark.SetActive(friendlyFire);
            }
        }

        /// <summary>
        /// Fades every shown line out; a line shown again meanwhile stays.
        /// </summary>
        public void Hide()
        {
            // Lines that are already off are skipped inside FadeOutLine, so this loop only fades
            // visible lines.
            for (int i = 0; i < remaining.Length; i++)
            {
                FadeOutLine(i);
            }
            SetDead(false);
            SetFriendlyFire(false);
        }

        public void ForceHide()
        {
            for (int i = 0; i < remaining.Length; i++)
            {
                remaining[i] = -1f;
                TextMeshProUGUI line = GetLine(i);
                if (line != null)
                {
                    // Stops a running fade, so its completion callback cannot switch the line off
                    // again later.
                    line.DOKill();
                    line.gameObject.SetActive(false);
                }
            }
            SetDead(false);
            SetFriendlyFire(false);
        }

        private void Update()
        {
            for (int i = 0; i < remaining.Length; i++)
            {
                // A negative timer means the line is either waiting to be hidden by a call or
                // already off.
                if (remaining[i] < 0f)
                {
                    continue;
                }

                remaining[i] -= Time.deltaTime;
                // FadeOutLine resets the timer to -1, so the fade starts only once. A duration of
                // zero fades the line on the next frame.
                if (remaining[i] <= 0f)
                {
                    FadeOutLine(i);
                }
            }
        }

        private void SetText(int index, string text, Color color)
        {
            TextMeshProUGUI line = GetLine(index);
            if (line == null)
            {
                return;
            }

            // A null text clears the line instead of keeping the old text.
            line.text = text ?? string.Empty;
            line.color = color;
        }

        private void ShowLine(int index, float duration)
        {
            // The box is switched on here, so any shown line can appear even if the box was off.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            TextMeshProUGUI line = GetLine(index);
            if (line == null)
            {
                return;
            }

            // Killing a pending fade keeps its completion callback from switching off the line
            // that is shown again. Alpha is reset because an interrupted fade leaves the line
            // partly transparent.
            line.DOKill();
            line.alpha = 1f;
            line.gameObject.SetActive(true);
            remaining[index] = duration;
        }

        private void FadeOutLine(int index)
        {
            // The timer is cleared first so that Update does not fade the same line again.
            remaining[index] = -1f;
            TextMeshProUGUI line = GetLine(index);
            if (line == null || !line.gameObject.activeSelf)
            {
                return;
            }

            line.DOKill();
            // With no fade time, or a line that is not active in the hierarchy, the line is
            // switched off at once instead of tweened.
            if (fadeDuration <= 0f || !line.gameObject.activeInHierarchy)
            {
                line.gameObject.SetActive(false);
                return;
            }

            // The line is switched off only when the fade completes, and a later ShowLine kills
            // the tween before then.
            line.DOFade(0f, fadeDuration).OnComplete(() => line.gameObject.SetActive(false));
        }

        private TextMeshProUGUI GetLine(int index)
        {
            switch (index)
            {
                case LINE_1:
                    return txtLine1;
                case LINE_2:
                    return txtLine2;
                case LINE_3:
                    return txtLine3;
                case LINE_PHYSICAL:
                    return txtLinePhysical;
                case LINE_ENERGETIC:
                    return txtLineEnergetic;
                case LINE_HEALTH:
                    return txtLineHealth;
                // Unknown indices give null, which SetText, ShowLine, FadeOutLine and ForceHide
                // treat as a missing line and skip.
                default:
                    return null;
            }
        }
    }
}
