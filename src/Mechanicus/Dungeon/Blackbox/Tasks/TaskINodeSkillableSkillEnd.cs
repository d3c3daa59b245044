/*
 * Ends a skill's use for a Mechanicus-controlled node and decides what happens next. Nodes of any
 * other player, and nodes that are not controllable, finish with no effect. For a controllable
 * node a tutorial popup may show first. Control then returns to the unit if it is still active and
 * alive; otherwise the turn entity's execution ends.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Saves;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Skills;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

    public class TaskINodeSkillableSkillEnd : TaskItem<INodeSkillable>
    {
        private ISkill skill;

        public TaskINodeSkillableSkillEnd(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable)
        {
            this.skill = skill;
        }

        public override IEnumerator Execute()
        {
            if (this.item.GetNodePlayer() != DungeonManager.GetMechanicus())
            {
                yield break;
            }

            INodeControllable iNodeControllable = this.item as INodeControllable;
            if (iNodeControllable != null)
            {
                yield return this.Execute(iNodeControllable);
            }
        }

        private IEnumerator Execute(INodeControllable itemControllable)
        {
            // The tutorial check runs first, so the popup shows before the unit is given control
            // again or its turn execution ends.
            yield return this.CheckNoMoreActions(itemControllable);

            if (SearchINodeControllableConstraints.ActiveAlive(itemControllable))
            {
                yield return base.Execute(new TaskINodeControllableControl(itemControllable));
            }
            else
            {
                yield return base.Execute(new TaskBattleTurnEntityExecuteEnd());
            }
        }

        private IEnumerator CheckNoMoreActions(INodeControllable itemControllable)
        {
            // All three conditions must hold for the popup: the tutorial not yet ended in the
            // save, the unit active and alive, and HasNoMoreAction(false) returning true.
            if (SaveManager.Get().dataArk.story.tutoBattleNoMoreActions.isEnded)
            {
                yield break;
            }
            if (!SearchINodeControllableConstraints.ActiveAlive(itemControllable))
            {
                yield break;
            }
            if (!itemControllable.HasNoMoreAction(false))
            {
                yield break;
            }

            yield return base.Execute(
                new TaskTutorialPopup(
                    UITutoStoryManager.POSITION.MIDDLE,
                    AssetLibrary.Get<StoryLibrary>().TutoBattleNoMoreActions.messages,
                    SaveManager.Get().dataArk.story.tutoBattleNoMoreActions,
                    0
                    )
                );
        }
    }

}
