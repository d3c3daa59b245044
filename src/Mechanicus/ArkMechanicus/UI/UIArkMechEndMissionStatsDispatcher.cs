/*
 * Drives the end-of-mission statistics panel. Each numeric stat counts toward its target frame by
 * frame, and the battle time is typed out as formatted text. UIArkMechEndMissionStat keeps a
 * target cost and a displayed currentCost, and Update moves currentCost one unit at a time until
 * they match. The dispatcher first writes 0 into every counter's text without animating, then
 * gives each counter its real value with tweening on. Because the zero pass leaves currentCost as
 * it was, the count-up starts from the previous displayed value, which is 0 on a fresh component.
 */
using System.Collections;
using DG.Tweening;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Config.I2Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechEndMissionStat : MonoBehaviour
    {
        /// <summary>
        /// Target value. The displayed currentCost moves toward it one unit per step.
        /// </summary>
        private int cost;
        private bool evaluate;

        [SerializeField]
        private TextMeshProUGUI txtCost;
        private Color color;

        private float speed = 30.0f;
        private bool tween;
        private float currentDelay;
        private int currentCost;

        private void Awake()
        {
            // Keeps the inspector color so Evaluate can restore it after showing red.
            color = txtCost.color;
        }

        private void Update()
        {
            if (tween)
            {
                if (currentCost != cost)
                {
                    float deltaTime = Time.deltaTime;
                    // Each whole 1/speed interval inside this frame's time runs one step.
                    // currentDelay then carries time across frames for one more step. At speed 50
                    // the interval is 0.02 s, so a 0.05 s frame runs two loop steps.
                    while (deltaTime > 1.0f / speed)
                    {
                        deltaTime -= 1.0f / speed;
                        this.UpdateNumber();
                    }

                    currentDelay -= Time.deltaTime;
                    if (currentDelay <= 0.0f)
                    {
                        currentDelay = 1.0f / speed;
                        this.UpdateNumber();
                    }
                }
                else
                {
                    tween = false;
                }

                // The text is refreshed on every tweening frame, including the frame where
                // tweening stops.
                txtCost.text = string.Empty + currentCost;
                this.Evaluate();
            }
        }

        private void UpdateNumber()
        {
            if (currentCost < cost)
            {
                currentCost++;
            }
            else
            {
                currentCost--;
            }
        }

        public void Initialize(int cost, bool evaluate = false, bool tween = true)
        {
            this.cost = cost;
            this.evaluate = evaluate;
            this.tween = tween;

            // Speed is at least 50 steps per second and grows with the distance, so large jumps
            // finish in roughly a second. From 0 to 400, speed is 400 and the interval is 0.0025
            // s. From 0 to 20, speed is 50, which takes about 0.4 s.
            this.speed = Mathf.Max(50.0f, Mathf.Abs(cost - currentCost));
            currentDelay = 1.0f / speed;

            // Without tweening, the text shows the final value at once and Update never moves
            // currentCost.
            if (!tween)
            {
                this.txtCost.text = string.Empty + cost;
            }

            this.Evaluate();
        }

        private void Evaluate()
        {
            if (evaluate)
            {
                // In evaluate mode, the text turns red when the value is negative or above
                // ArkMechanicusConfig.ResourceDataOwned; otherwise it uses the stored color.
                txtCost.color = cost <= ArkMechanicusConfig.ResourceDataOwned && cost >= 0 ? color : Color.red;
            }
        }
    }

    public class UIArkMechEndMissionStatsDispatcher : MonoBehaviour
    {
        public UIArkMechEndMissionStat clicks;
        public UIArkMechProgressiveTextMeshPro battleTime;
        public UIArkMechEndMissionStat steps;
        public UIArkMechEndMissionStat attacks;
        public UIArkMechEndMissionStat damages;
        public UIArkMechEndMissionStat deaths;
        public UIArkMechEndMissionStat pvLost;
        public UIArkMechEndMissionStat playedTurns;
        public UIArkMechEndMissionStat discoveredRooms;

        public IEnumerator Populate(StatsContainer stats)
        {
            clicks.Initialize(0, false, false);
            steps.Initialize(0, false, false);
            attacks.Initialize(0, false, false);
            damages.Initialize(0, false, false);
            deaths.Initialize(0, false, false);
            pvLost.Initialize(0, false, false);
            playedTurns.Initialize(0, false, false);
            discoveredRooms.Initialize(0, false, false);

            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_MissionRewards/M_UI_MissionR_Stats");
            clicks.Initialize(stats.clicks, false, true);
            // stats.steps is rounded because the counter only steps in whole units.
            steps.Initialize(Mathf.RoundToInt(stats.steps), false, true);
            discoveredRooms.Initialize(stats.discoveredRooms, false, true);
            playedTurns.Initialize(stats.playedTurns, false, true);
            attacks.Initialize(stats.attacks, false, true);
            damages.Initialize(stats.damages, false, true);
            pvLost.Initialize(stats.pvLost, false, true);
            deaths.Initialize(stats.deaths, false, true);
            // Example: 3725.5 seconds gives "01h:02m:05s:500ms". Only the Hours component is
            // printed, so whole days are not shown.
            System.TimeSpan t = System.TimeSpan.FromSeconds(stats.battleTime);
            battleTime.Launch(string.Format("{0:D2}h:{1:D2}m:{2:D2}s:{3:D3}ms", t.Hours, t.Minutes, t.Seconds, t.Milliseconds));
            // Every counter and the time text are started together. The coroutine ends at once and
            // does not wait for them to finish.
            yield break;
        }
    }
}
