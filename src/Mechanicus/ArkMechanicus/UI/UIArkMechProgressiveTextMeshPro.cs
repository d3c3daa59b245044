using System;
using System.Collections;
using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Types a text into the TextMeshPro on the same object, letterPerSeconds letters a second.
    /// With stopOnSentence, it pauses after each sentence until Continue is called; OnSentenceBegin
    /// gives the length of the sentence about to be typed. OnEnd is raised once the whole text
    /// shows.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class UIArkMechProgressiveTextMeshPro : MonoBehaviour
    {
        public float letterPerSeconds = 40f;
        public bool stopOnSentence;

        public event Action<int> OnSentenceBegin;
        public event Action OnSentenceEnd;
        public event Action OnEnd;

        private TextMeshProUGUI textComponent;
        private string fullText = string.Empty;
        private int shownLength;
        private bool waitingForContinue;
        private Coroutine typingRoutine;

        private TextMeshProUGUI TextComponent
        {
            get
            {
                if (textComponent == null)
                {
                    textComponent = GetComponent<TextMeshProUGUI>();
                }
                return textComponent;
            }
        }

        /// <summary>
        /// Puts the whole message in place without typing it, so the layout can size itself before
        /// Launch types it again.
        /// </summary>
        public void SetupTest(string message)
        {
            Stop();
            fullText = message ?? string.Empty;
            shownLength = fullText.Length;
            TextComponent.text = fullText;
        }

        /// <summary>
        /// An empty message types the text already in the component.
        /// </summary>
        public void Launch(string message)
        {
            Stop();
            if (string.IsNullOrEmpty(message))
            {
                message = string.IsNullOrEmpty(fullText) ? TextComponent.text : fullText;
            }

            fullText = message ?? string.Empty;
            shownLength = 0;
            TextComponent.text = string.Empty;

            if (!gameObject.activeInHierarchy)
            {
                DirectDisplay();
                return;
            }

            typingRoutine = StartCoroutine(CrtType());
        }

        /// <summary>
        /// Resumes typing after a sentence pause.
        /// </summary>
        public void Continue()
        {
            waitingForContinue = false;
        }

        /// <summary>
        /// Shows the whole text at once and ends the typing.
        /// </summary>
        public void DirectDisplay()
        {
            bool wasTyping = typingRoutine != null || shownLength < fullText.Length;
            Stop();
            shownLength = fullText.Length;
            TextComponent.text = fullText;
            if (wasTyping && OnEnd != null)
            {
                OnEnd();
            }
        }

        public void Clear()
        {
            Stop();
            fullText = string.Empty;
            shownLength = 0;
            TextComponent.text = string.Empty;
        }

        private void OnDisable()
        {
            typingRoutine = null;
            waitingForContinue = false;
        }

        private void Stop()
        {
            if (typingRoutine != null)
            {
                StopCoroutine(typingRoutine);
                typingRoutine = null;
            }
            waitingForContinue = false;
        }

        private IEnumerator CrtType()
        {
            float delay = letterPerSeconds > 0f ? 1f / letterPerSeconds : 0f;

            while (shownLength < fullText.Length)
            {
                int sentenceEnd = stopOnSentence ? FindSentenceEnd(shownLength) : fullText.Length;
                if (OnSentenceBegin != null)
                {
                    OnSentenceBegin(sentenceEnd - shownLength);
                }

                float elapsed = 0f;
                while (shownLength < sentenceEnd)
                {
                    elapsed += Time.deltaTime;
                    // Several letters are added in one frame when the rate is higher than the frame
                    // rate, so the speed does not depend on it.
                    int count = delay > 0f ? Mathf.Max(1, Mathf.FloorToInt(elapsed / delay)) : sentenceEnd - shownLength;
                    elapsed -= count * delay;
                    shownLength = Mathf.Min(sentenceEnd, shownLength + count);
                    TextComponent.text = fullText.Substring(0, shownLength);
                    yield return null;
                }

                if (OnSentenceEnd != null)
                {
                    OnSentenceEnd();
                }

                if (stopOnSentence && shownLength < fullText.Length)
                {
                    waitingForContinue = true;
                    while (waitingForContinue)
                    {
                        yield return null;
                    }
                }
            }

            typingRoutine = null;
            if (OnEnd != null)
            {
                OnEnd();
            }
        }

        /// <summary>
        /// A sentence ends after '.', '!', '?' or a line break, together with the spaces that
        /// follow.
        /// </summary>
        private int FindSentenceEnd(int start)
        {
            int i = start;
            while (i < fullText.Length)
            {
                char c = fullText[i];
                i++;
                if (c == '.' || c == '!' || c == '?' || c == '\n')
                {
                    while (i < fullText.Length && (fullText[i] == '.' || fullText[i] == '!' || fullText[i] == '?'))
                    {
                        i++;
                    }
                    while (i < fullText.Length && char.IsWhiteSpace(fullText[i]))
                    {
                        i++;
                    }
                    return i;
                }
            }
            return fullText.Length;
        }
    }
}
