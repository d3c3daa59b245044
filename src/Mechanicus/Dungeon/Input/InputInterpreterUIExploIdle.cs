/*
 * Handles input during idle dungeon exploration. Shoulder bindings become Next and Prev events, a
 * gamepad top-row action becomes a room-move request, and the global event-triggered notice is
 * relayed to OnEventTriggered. Clicks on playable nodes and pointer hovers over skills are not
 * relayed but drive UI panels directly through UIManager. Enabling dependencies requires an
 * InputInterpreterGamepad to be obtainable from the context, since its OnDown event is subscribed
 * to there.
 */
using System;
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Input 
{
	public class InputInterpreterUIExploIdle : InputInterpreter
	{
        public event Action OnRefillLife;

        public event Action<INodeDungeonEvent> OnEventTriggered;

        public event Action OnRoomMove;

        public event Action OnNext;

        public event Action OnPrev;

        public override void CleanEvents()
        {
            OnRefillLife = null;
            OnEventTriggered = null;
            OnRoomMove = null;
            OnNext = null;
            OnPrev = null;
        }

        protected override void SetupBindings()
        {
            this.AddActionCallback(InputEnum.RAW.RIGHT_SHOULDER_1, Next);
            this.AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_1, Prev);
        }

        public override System.Collections.Generic.IEnumerable<Type> GetDependencies()
        {
            return null;
        }

        protected override void EnableDependencies()
        {
            InputEvents.OnEventTriggered.Listen(EventTriggered);
            InputEvents.OnBtnNodePlayableClicked.Listen(BtnNodePlayableClicked);
            InputEvents.OnBtnSkillPointerEnter.Listen(BtnSkillPointerEnter);
            InputEvents.OnBtnSkillPointerExit.Listen(BtnSkillPointerExit);
            // Get must yield the same gamepad interpreter here and in DisableDependencies,
            // otherwise the removal detaches nothing and OnGamepadDown stays attached.
            this.context.Get<InputInterpreterGamepad>().OnDown += OnGamepadDown;
        }

        protected override void DisableDependencies()
        {
            InputEvents.OnEventTriggered.Unlisten(EventTriggered);
            InputEvents.OnBtnNodePlayableClicked.Unlisten(BtnNodePlayableClicked);
            InputEvents.OnBtnSkillPointerEnter.Unlisten(BtnSkillPointerEnter);
            InputEvents.OnBtnSkillPointerExit.Unlisten(BtnSkillPointerExit);
            this.context.Get<InputInterpreterGamepad>().OnDown -= OnGamepadDown;
        }

        void Prev()
        {
            if (this.OnPrev != null)
            {
                OnPrev();
            }
        }

        void Next()
        {
            if (this.OnNext != null)
            {
                OnNext();
            }
        }

        /// <summary>
        /// Every other gamepad mapping pressed while idle is ignored.
        /// </summary>
        void OnGamepadDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            if (mapping == ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_1)
            {
                if (OnRoomMove != null)
                {
                    OnRoomMove();
                }
            }
        }

        void EventTriggered(INodeDungeonEvent nodeEvent)
        {
            if (this.OnEventTriggered != null)
            {
                OnEventTriggered(nodeEvent);
            }
        }

         /// <summary>
         /// The cast throws InvalidCastException for a playable that is not also an
         /// INodeControllable, so only controllable nodes can open the skills panel.
         /// </summary>
         void BtnNodePlayableClicked(INodePlayable playable)
        {
            UIManager.GetUI<UISkills>().Display((INodeControllable)playable);
        }

        void BtnSkillPointerEnter(Mechanicus.Dungeon.Data.Skills.ISkill skill)
        {
            UIManager.GetUI<UISkillInfoContainer>().ShowFull(skill);
        }

        /// <summary>
        /// Hides the info panel without checking which skill the pointer left.
        /// </summary>
        void BtnSkillPointerExit(Mechanicus.Dungeon.Data.Skills.ISkill skill)
        {
            UIManager.GetUI<UISkillInfoContainer>().Hide();
        }
    }
}
