/*
 * Reveals a TextMeshPro text character by character, and each visible character fades in through
 * its vertex colors. Read steps through the characters at characterPerSecond and queues each
 * visible one into charInfos, pausing on periods and line breaks. FadeEffect, started by Read,
 * raises the alpha of every queued character on each step and drops a character once it is opaque.
 * The two coroutines share charInfos, baseColor and the playing flag. When FadeEffect finishes, it
 * invokes onEnd and sets ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using Sirenix.OdinInspector;

[RequireComponent(typeof(TextMeshProUGUI))]
public class UIProgressiveFadingText : MonoBehaviour
{
    public int characterPerSecond;

    public float fadePrecision = 100.0f;
    public float fadeTime;

    public bool smartWait;
    [HideIf("smartWait", true)]
    public float waitOnPoint;
    [HideIf("smartWait", true)]
    public float waitOnSlashN;
    public float waitOnEnd;

    public UnityEvent onEnd;

    TextMeshProUGUI textComponent;

    Color baseColor;

    List<CharInfo> charInfos = new List<CharInfo>();

    public bool playOnAwake;

    public bool ended
    {
        get;
        private set;
    }

    bool playing = false;

    private void Awake()
    {
        textComponent = GetComponent<TextMeshProUGUI>();
        // The inspector color is kept as the target to fade to, and the text stays hidden until it
        // is played.
        baseColor = textComponent.color;
        textComponent.color = Color.clear;
    }

    public void ForceShow()
    {
        textComponent.color = baseColor;
    }

    private void Start()
    {
        if (playOnAwake)
            Play();
    }

    public void Play()
    {
        ended = false;
        StartCoroutine(Read());
    }

    IEnumerator Read()
    {
        charInfos.Clear();
        playing = true;

        yield return new WaitForSeconds(0.1f);

        // A characterPerSecond of 20 gives a 0.05 s step. A value of 0 gives an infinite wait.
        float waitTime = 1.0f / characterPerSecond;

        textComponent.color = Color.clear;

        StartCoroutine(FadeEffect());
        // Invisible characters, such as spaces, get no fade entry, but they still take one step of
        // waiting.
        for (int i = 0; i < textComponent.text.Length; i++)
        {
            if (textComponent.textInfo.characterInfo[i].isVisible)
            {
                baseColor.a = 0;

                int materialIndex = textComponent.textInfo.characterInfo[i].materialReferenceIndex;
                var vertexColors = textComponent.textInfo.meshInfo[materialIndex].colors32;
                int vertexIndex = textComponent.textInfo.characterInfo[i].vertexIndex;

                charInfos.Add(new CharInfo() { alpha = 0, meshIndex = materialIndex, vertexColors = vertexColors, vIndex = vertexIndex });
            }

            if (!ended)
            {
                yield return new WaitForSeconds(waitTime);

                if (textComponent.text[i] == '.')
                {
                    if (smartWait)
                        yield return new WaitUntil(() => charInfos.Count == 0);
                    else
                        yield return new WaitForSeconds(waitOnPoint);
                }

                if (textComponent.text[i] == '\n')
                {
                    if (smartWait)
                        yield return new WaitUntil(() => charInfos.Count == 0);
                    else
                        yield return new WaitForSeconds(waitOnSlashN);
                }
            }
        }

        playing = false;

        yield break;
    }

    class CharInfo
    {
        public int vIndex;
        public float alpha;
        public int meshIndex;
        public Color32[] vertexColors;
    }

    IEnumerator FadeEffect()
    {
        while(playing || charInfos.Count > 0)
        {
            for (int i = 0; i < charInfos.Count; i++)
            {
                var vertex = charInfos[i];

                // Each step adds 0.01 to the alpha, so a character needs about 100 steps of
                // fadeTime / 100 seconds. With a fadeTime of 1, that is roughly one second per
                // character.
                baseColor.a = vertex.alpha + 0.01f;

                vertex.vertexColors[vertex.vIndex + 0] = baseColor;
                vertex.vertexColors[vertex.vIndex + 1] = baseColor;
                vertex.vertexColors[vertex.vIndex + 2] = baseColor;
                vertex.vertexColors[vertex.vIndex + 3] = baseColor;

                vertex.alpha = baseColor.a;

                if (vertex.alpha >= 1)
                {
                    // Opaque characters leave the list. Stepping i back keeps the next entry from
                    // being skipped.
                    charInfos.RemoveAt(i);
                    i--;
                }
            }
            textComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);

            if (!ended)
                yield return new WaitForSeconds(fadeTime / 100.0f);
        }

        // This point is reached only after Read has cleared playing and every queued character is
        // opaque. Restoring the color then fixes the whole text at that color.
        textComponent.color = baseColor;

        if (!ended)
            yield return new WaitForSeconds(waitOnEnd);

        onEnd.Invoke();
        ended = true;
    }

    public void End()
    {
        // Stopping both coroutines means onEnd is not invoked on this path. The object is toggled
        // around the reset to the stored color at full alpha.
        StopAllCoroutines();
        gameObject.SetActive(false);
        textComponent.color = baseColor;
        textComponent.alpha = 1.0f;
        gameObject.SetActive(true);

        ended = true;
    }
}
