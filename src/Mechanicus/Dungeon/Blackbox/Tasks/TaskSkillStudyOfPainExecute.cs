/*
 * Carries out the skill once a target has been chosen. It rolls a point amount by summing one
 * random pick from each value of the skill's default target info. It caps the target's collectable
 * tactical points by that roll. Then it plays the skill's use sound and runs a collect task that
 * moves those points from the target to the acting hacker.
 */
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Sirenix.Utilities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks  {
	public class TaskSkillStudyOfPainExecute : TaskINodeSkillableSkillExecute {
		/// <summary>
		/// Target chosen during preparation and passed in through the constructor.
		/// </summary>
		private TargetTacticalPointCollectableInfo targetCollectableInfo;
		public TaskSkillStudyOfPainExecute() { }
		public TaskSkillStudyOfPainExecute(INodeSkillable nodeSkillable, ISkill skill, TargetTacticalPointCollectableInfo targetCollectableInfo) : base(nodeSkillable, skill) {
			this.targetCollectableInfo = targetCollectableInfo;
		}

		public override IEnumerator Execute() {
			yield return base.Execute();

			SkillBehaviourTarget bhvTarget = skill.Get<SkillBehaviourTarget>();
			// Each value range adds its own roll. Ranges 1–3 and 2–2 give a total between 3 and 5.
			int pointsToCollect = 0;
			((ITargetResearcher)bhvTarget.GetDefaultInfo()).GetValues().ForEach(v => {
				pointsToCollect += v.GetValue().GetRandom();
			});

			int nbTacticalPoint = SearchINodeTacticalPointCollectableConstraints.GetTacticalPointCollectable(item as INodeHacker, targetCollectableInfo.GetTarget());
			// A target holding 7 points with a roll of 4 yields 4.
			nbTacticalPoint = Mathf.Min(nbTacticalPoint, pointsToCollect);

			INodeHacker hacker = item as INodeHacker;
			// A non-hacker item ends the task before any sound or collection.
			if (hacker == null) {
				yield break;
			}
			SoundLibrary.attached.SafePlayOneShotAttached(skill.GetRefSkill().GetUseSound());
			yield return Execute(new TaskINodeTacticalPointCollect(targetCollectableInfo.GetTarget(), hacker, nbTacticalPoint));
		}
	}
}
