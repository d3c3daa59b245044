using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays the steps queued by tasks and actions. Each layer and sub layer pair is a lane: the
    /// steps of one lane play one after another, the lanes play side by side. Every frame the step
    /// at the head of each lane is executed; a step that completes lets the next one of its lane
    /// start in the same frame, so a chain of instant steps plays at once.
    /// </summary>
    public class Timeline
    {
        /// <summary>
        /// Guard against a lane whose steps keep queuing steps that complete at once.
        /// </summary>
        private const int MAX_STEPS_PER_LANE_AND_FRAME = 1000;

        private class Lane
        {
            public readonly LinkedList<IStep> steps = new LinkedList<IStep>();

            /// <summary>
            /// Steps queued on the lane since the start, and steps that left it (played or
            /// dropped); a step is played once played reaches its rank.
            /// </summary>
            public int appended;
            public int played;
        }

        private readonly SortedDictionary<int, Lane> lanes = new SortedDictionary<int, Lane>();

        public void Append(IStep step, TimelineConfig.LAYER layer, TimelineConfig.SUB_LAYER subLayer)
        {
            if (step == null)
            {
                return;
            }

            Lane lane = GetLane(layer, subLayer, true);
            lane.steps.AddLast(step);
            lane.appended++;
        }

        /// <summary>
        /// True when no step waits or plays on any lane.
        /// </summary>
        public bool IsEmpty()
        {
            foreach (Lane lane in lanes.Values)
            {
                if (lane.steps.Count > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Number of steps queued or playing on every lane.
        /// </summary>
        public int Count()
        {
            return lanes.Values.Sum(lane => lane.steps.Count);
        }

        /// <summary>
        /// Number of steps queued on the lane since the start: the rank of the last one. Hand it
        /// to IsPlayed to know when that step, and every one before it, has played.
        /// </summary>
        public int GetStepCount(TimelineConfig.LAYER layer, TimelineConfig.SUB_LAYER subLayer)
        {
            Lane lane = GetLane(layer, subLayer, false);
            return lane == null ? 0 : lane.appended;
        }

        /// <summary>
        /// True once the first count steps queued on the lane have left it.
        /// </summary>
        public bool IsPlayed(TimelineConfig.LAYER layer, TimelineConfig.SUB_LAYER subLayer, int count)
        {
            Lane lane = GetLane(layer, subLayer, false);
            return lane == null || lane.played >= count;
        }

        /// <summary>
        /// Plays one frame of every lane. A placeholder step (IStepFactory) is replaced by the
        /// step it builds when it reaches the head of its lane. A step that throws is dropped, so
        /// its lane goes on.
        /// </summary>
        public void Update(float deltaTime)
        {
            foreach (Lane lane in lanes.Values.ToArray())
            {
                float laneDeltaTime = deltaTime;
                int nbSteps = 0;

                while (lane.steps.Count > 0 && nbSteps < MAX_STEPS_PER_LANE_AND_FRAME)
                {
                    nbSteps++;
                    LinkedListNode<IStep> head = lane.steps.First;

                    if (head.Value is IStepFactory factory)
                    {
                        IStep built = null;
                        try
                        {
                            built = factory.GetStep();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }

                        if (built == null || built is IStepFactory)
                        {
                            RemoveHead(lane, head);
                            continue;
                        }

                        object creator = head.Value.GetCreator();
                        if (creator != null)
                        {
                            built.CreateBy(creator);
                        }
                        head.Value = built;
                    }

                    IStep step = head.Value;
                    bool completed;
                    try
                    {
                        completed = step.Execute(laneDeltaTime);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(new Exception("Timeline step failed: " + step, e));
                        completed = true;
                        try
                        {
                            step.Destroy();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The timeline may have been cleared by the step itself.
                    if (head.List != lane.steps)
                    {
                        break;
                    }

                    if (!completed)
                    {
                        break;
                    }

                    RemoveHead(lane, head);
                    // The next step starts in the frame the previous one ended, with no time spent
                    // yet.
                    laneDeltaTime = 0f;
                }
            }
        }

        /// <summary>
        /// Drops every queued step; a step already playing is ended so it can release what it
        /// took.
        /// </summary>
        public void Clear()
        {
            foreach (Lane lane in lanes.Values.ToArray())
            {
                IStep[] steps = lane.steps.ToArray();
                lane.steps.Clear();
                lane.played = lane.appended;

                foreach (IStep step in steps)
                {
                    try
                    {
                        step.Destroy();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        public override string ToString()
        {
            string text = base.ToString() + " steps: " + Count();
            foreach (KeyValuePair<int, Lane> pair in lanes)
            {
                if (pair.Value.steps.Count == 0)
                {
                    continue;
                }
                text += "\n" + (TimelineConfig.LAYER)(pair.Key / 16) + "/" + (TimelineConfig.SUB_LAYER)(pair.Key % 16) + ": " + pair.Value.steps.First.Value;
            }
            return text;
        }

        private static void RemoveHead(Lane lane, LinkedListNode<IStep> head)
        {
            if (head.List == lane.steps)
            {
                lane.steps.Remove(head);
                lane.played++;
            }
        }

        private Lane GetLane(TimelineConfig.LAYER layer, TimelineConfig.SUB_LAYER subLayer, bool create)
        {
            int key = (int)layer * 16 + (int)subLayer;
            if (!lanes.TryGetValue(key, out Lane lane) && create)
            {
                lane = new Lane();
                lanes.Add(key, lane);
            }
            return lane;
        }
    }
}
