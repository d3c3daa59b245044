/*
 * Initialize stores the cost and its flags, ties the handler to the static resource event of
 * ArkMechanicusConfig when the cost is compared with the owned amount, then either starts the
 * counting coroutine or writes the number at once, and sets the colour last. The listening flag
 * keeps that subscription single across Initialize, OnEnable and OnDisable. Display only writes
 * text, while RefreshColor always judges the full stored cost, so the colour is final from the
 * first step of a count.
 */
using System.Collections;
using System.Globalization;
using Mechanicus.ArkMechanicus.Config;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Blackstone amount with its icon. Compared with the owned resource, a cost the player cannot
    /// pay is drawn in the unaffordable colour and follows later changes of the owned amount.
    /// Animated, the number counts up from zero, with an optional sound on each step.
    /// </summary>
    public class UIArkMechCostHandler : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtValue;
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private Color colorAffordable = Color.white;
        [SerializeField]
        private Color colorUnaffordable = Color.red;
        [SerializeField]
        private float countDuration = 1f;
        [SerializeField]
        private int countSteps = 20;

        /// <summary>
        /// Full cost from the last Initialize; RefreshColor compares this, never the partial number
        /// shown during a count.
        /// </summary>
        private int value;
        private bool compareWithOwned;
        private bool showSign;
        /// <summary>
        /// Guards against adding the handler twice, since both OnEnable and Initialize can call
        /// Listen.
        /// </summary>
        private bool listening;
        private Coroutine countRoutine;

        /// <summary>
        /// Reattaches after a disable when the last Initialize asked for a comparison; before any
        /// Initialize compareWithOwned is false, so nothing is added.
        /// </summary>
        private void OnEnable()
        {
            if (compareWithOwned)
            {
                Listen();
            }
        }

        /// <summary>
        /// Detaching here stops the static event from calling into this object while it is inactive
        /// or after it is destroyed.
        /// </summary>
        private void OnDisable()
        {
            Unlisten();
        }

        public void Initialize(int cost, bool compareWithOwned = true, bool showIcon = true, bool showSign = false, bool animate = false, string incrementEvent = null)
        {
            this.value = cost;
            this.compareWithOwned = compareWithOwned;
            this.showSign = showSign;

            if (imgIcon != null)
            {
                imgIcon.gameObject.SetActive(showIcon);
            }

            if (compareWithOwned)
            {
                // On an inactive object the subscription waits for OnEnable.
                if (isActiveAndEnabled)
                {
                    Listen();
                }
            }
            else
            {
                // Turning a compared cost into a plain amount drops the earlier subscription.
                Unlisten();
            }

            // A count still running would keep overwriting the text, so it is stopped before the
            // new value is shown.
            if (countRoutine != null)
            {
                StopCoroutine(countRoutine);
                countRoutine = null;
            }

            // StartCoroutine needs an active object, and zero has nothing to count; both cases
            // show the value at once.
            if (animate && gameObject.activeInHierarchy && cost != 0)
            {
                countRoutine = StartCoroutine(CrtCount(cost, incrementEvent));
            }
            else
            {
                Display(cost);
            }

            RefreshColor();
        }

        private IEnumerator CrtCount(int target, string incrementEvent)
        {
            // Never more steps than the size of the amount, so each step shows a new number: 5
            // with countSteps 20 gives 5 steps of 1 to 5. A negative target counts down the same
            // way, -8 giving -1 to -8.
            int steps = Mathf.Max(1, Mathf.Min(countSteps, Mathf.Abs(target)));
            float wait = countDuration / steps;
            for (int i = 1; i <= steps; i++)
            {
                // Example: 45 over 20 steps shows 2, 4, 6... and ends exactly on 45.
                Display(Mathf.RoundToInt((float)target * i / steps));
                if (!string.IsNullOrEmpty(incrementEvent))
                {
                    gameObject.SafePlayOneShot(incrementEvent);
                }
                // The wait also follows the last step, so the whole count lasts countDuration.
                yield return new WaitForSeconds(wait);
            }

            Display(target);
            // Clearing the handle tells the next Initialize that nothing is running.
            countRoutine = null;
        }

        private void Display(int shownValue)
        {
            if (txtValue == null)
            {
                return;
            }

            string text = shownValue.ToString(CultureInfo.InvariantCulture);
            // Only positive values get a plus; negatives keep their own minus and zero stays bare.
            if (showSign && shownValue > 0)
            {
                text = "+" + text;
            }
            txtValue.text = text;
        }

        private void RefreshColor()
        {
            if (txtValue == null)
            {
                return;
            }

            // Equal amounts count as affordable: a cost of 50 with 50 owned is drawn normally,
            // with 49 owned it turns to the unaffordable colour.
            if (compareWithOwned && value > ArkMechanicusConfig.ResourceDataOwned)
            {
                txtValue.color = colorUnaffordable;
            }
            else
            {
                txtValue.color = colorAffordable;
            }
        }

        /// <summary>
        /// RefreshColor rereads the owned amount from ArkMechanicusConfig.
        /// </summary>
        private void OnResourceDataValueChanged(int owned)
        {
            RefreshColor();
        }

        private void Listen()
        {
            if (listening)
            {
                return;
            }

            ArkMechanicusConfig.OnResourceDataValueChanged += OnResourceDataValueChanged;
            listening = true;
        }

        private void Unlisten()
        {
            if (!listening)
            {
                return;
            }

            ArkMechanicusConfig.OnResourceDataValueChanged -= OnResourceDataValueChanged;
            listening = false;
        }
    }
}
