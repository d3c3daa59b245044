/*
 * Runs the boss taunt after the shared skill-execute flow. For a xenarite boss, it centers the
 * camera on the boss. If its taunt index points at an existing sentence, it shows the unit name
 * above the boss and the sentence as a one-message story dialogue, then advances the index. Other
 * casters, or an index past the list, get only the base flow.
 */
using System.Collections;
using System.Collections.Generic;

using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;

using static Mechanicus.ArkMechanicus.UI.StoryManager;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

using UnityEngine;
using ZenveVik.Utils.I2Localization;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillXenariteBossTaunt : TaskINodeSkillableSkillExecute {
		public TaskSkillXenariteBossTaunt() {}

		public TaskSkillXenariteBossTaunt(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) {}

		public override IEnumerator Execute() {
			yield return base.Execute();

			if (item is NodeXenariteBoss xenariteBoss) {
				AppendStep(
					new StepCameraCenter(
						BattleManager.engine3D.containerCamera,
						item.GetCenterPosition()
					)
				);

				int index = xenariteBoss.data.tauntIndex;
				XenariteBossDataBase baseData = xenariteBoss.data.entity.baseData;

				// The index must lie in 0..Count-1. With three sentences, indices 0, 1 and 2 show,
				// and from index 3 on nothing is shown.
				if (baseData != null && index >= 0 && index < baseData.tauntSentences.Count) {
					AppendStep(
						new StepHUDINodeTextInfoShow(xenariteBoss, -1)
							.SetLine1(I2LocalizationManager.TranslateAndFormat(baseData.unitName), Color.white)
					);

					var storyMessages = new List<StoryMessage>();
					var storyMessage = new StoryMessage();
					storyMessage.text = baseData.tauntSentences[index];
					storyMessage.character = baseData.tauntCharacter;
					storyMessages.Add(storyMessage);

					AppendStep(
						new StepUIStoryMainShow(storyMessages)
					);

					// Advancing the index here makes the next cast show the following sentence.
					xenariteBoss.data.tauntIndex++;

					yield return WaitUntilTimelineEmpty.Default;

					// The name label is force-hidden only after the timeline has emptied.
					AppendStep(new StepHUDINodeTextInfoForceHide(xenariteBoss));
				}
			}
		}
	}
}
