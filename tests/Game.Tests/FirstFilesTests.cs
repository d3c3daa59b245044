/*
 * Checks that a TextMeshPro label driven by the progressive fading component starts transparent,
 * ends with every character fully opaque, and raises its end event within a bounded run of engine
 * steps.
 */
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FirstFilesTests : EngineTest
    {
        [Fact]
        public void ProgressiveFadingTextRevealsEveryCharacterThenCallsOnEnd()
        {
            GameObject go = new GameObject("Intro");
            // The object stays inactive until the label and fading settings are filled in, so they
            // are all in place when activation starts the component with playOnAwake set.
            go.SetActive(false);
            TextMeshProUGUI label = go.AddComponent<TextMeshProUGUI>();
            label.text = "Hi you.";
            label.color = Color.white;
            UIProgressiveFadingText fading = go.AddComponent<UIProgressiveFadingText>();
            fading.characterPerSecond = 20;
            fading.fadeTime = 0.5f;
            fading.waitOnPoint = 0.1f;
            fading.playOnAwake = true;
            bool ended = false;
            go.SetActive(true);
            fading.onEnd.AddListener(() => ended = true);

            Assert.Equal(0f, label.color.a);
            Assert.True(EngineLoop.RunUntil(() => ended, 600));
            Assert.All(label.textInfo.meshInfo[0].colors32, c => Assert.Equal(255, c.a));
            Assert.True(fading.ended);
            Assert.True(label.color.a >= 1f);
        }
    }
}
