using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;

namespace Game.Tests
{
    public class FirstFilesTests : EngineTest
    {
        class Waiter : MonoBehaviour
        {
            public int Frames;

            public IEnumerator WaitFor(IEnumerator instruction)
            {
                yield return instruction;
                Frames = Time.frameCount;
            }
        }

        [Fact]
        public void ProgressiveFadingTextRevealsEveryCharacterThenCallsOnEnd()
        {
            GameObject go = new GameObject("Intro");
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

        [Fact]
        public void DOCountWritesEachIntegerUpToTheEnd()
        {
            Text number = new GameObject("Count").AddComponent<Text>();

            number.DOCount(0, 10, 1f);
            EngineLoop.Run(30);
            int halfway = int.Parse(number.text);
            EngineLoop.Run(40);

            Assert.InRange(halfway, 1, 9);
            Assert.Equal("10", number.text);
        }

        [Fact]
        public void CustomYieldInstructionsWaitRealTimeAndOneFrame()
        {
            Waiter waiter = new GameObject("Waiter").AddComponent<Waiter>();
            Time.timeScale = 0f;

            waiter.StartCoroutine(waiter.WaitFor(new CustomWaitForSeconds(0.5f)));
            EngineLoop.Run(25);
            Assert.Equal(0, waiter.Frames);
            EngineLoop.Run(10);
            Assert.InRange(waiter.Frames, 29, 32);

            int start = Time.frameCount;
            waiter.StartCoroutine(waiter.WaitFor(new CustomWaitForNextFrame()));
            EngineLoop.Run(3);
            Assert.Equal(start + 1, waiter.Frames);
        }

        [Fact]
        public void HierarchyListsScenesObjectsAndChildren()
        {
            GameObject root = new GameObject("Root");
            new GameObject("Child").transform.SetParent(root.transform);

            string hierarchy = UnityDebug.GetHierarchy();

            Assert.Contains("Scene: Untitled", hierarchy);
            Assert.Contains("Root active: True", hierarchy);
            Assert.Contains("\tChild active: True", hierarchy);
        }

        [Fact]
        public void DetachToCanvasReparentsToTheCanvasAbove()
        {
            GameObject canvas = new GameObject("Canvas", typeof(Canvas));
            Transform panel = new GameObject("Panel").transform;
            panel.SetParent(canvas.transform);
            Transform tooltip = new GameObject("Tooltip").transform;
            tooltip.SetParent(panel);
            tooltip.position = new Vector3(3f, 4f, 0f);
            Transform loose = new GameObject("Loose").transform;

            tooltip.DetachToCanvas();
            loose.DetachToCanvas();

            Assert.Same(canvas.transform, tooltip.parent);
            Assert.Equal(new Vector3(3f, 4f, 0f), tooltip.position);
            Assert.Null(loose.parent);
        }
    }
}
