/*
 * Turns units instantly to face their nearest visible foe. First the player's active living units
 * face living enemies, then those enemies face the player's units. Deathmarks on overwatch keep
 * their facing. Flayed Ones face the stored FlayedOnesTarget when one is set. Enemies carrying a
 * stealth buff are ignored when picking the closest one.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskUnitsLookAtClosestEnemies : Task, ITaskInstant
	{
		private float degreesPerSeconds;

		public TaskUnitsLookAtClosestEnemies(float degreesPerSeconds = 180f)
		{
			this.degreesPerSeconds = degreesPerSeconds;
		}

		public override IEnumerator Execute()
		{
			var allTechpriestsAlive = SearchINodeControllableFactory.GetAllActiveAlive(DungeonManager.GetMechanicus().GetPlayer());
			var allEnemyActiveAlive = SearchINodeControllableFactory.GetAllEnemyActiveAlive(DungeonManager.GetMechanicus().GetPlayer());

			yield return this.LookAtEnemies(allTechpriestsAlive, allEnemyActiveAlive);
			yield return this.LookAtEnemies(allEnemyActiveAlive, allTechpriestsAlive);
		}

		private IEnumerator LookAtEnemies(IList<INodeControllable> units, IList<INodeControllable> enemies)
		{
			foreach (var unit in units)
			{
				var necronDeathMark = unit as NodeNecronDeathMark;
				if (necronDeathMark != null && necronDeathMark.data.overwatch)
				{
					continue;
				}
				var necronFlayedOne = unit as NodeNecronFlayedOne;
				if (necronFlayedOne != null)
				{
					var necronFlayedOneTarget = DungeonManager.GetMechanicus().data.FlayedOnesTarget;
					if (necronFlayedOneTarget != null)
					{
						// Flayed Ones without a stored target fall through to the closest-enemy
						// search below.
						this.AppendStep(new StepINodeLookAt(unit, necronFlayedOneTarget.GetCenterPosition(), this.degreesPerSeconds).SetInstant());
						continue;
					}
				}
				
				float minDistance = float.PositiveInfinity;
				INodeControllable closestEnemy = null;
				foreach (var enemy in enemies)
				{
					var enemyBuffable = enemy as INodeBuffable;
					if (enemyBuffable != null && enemyBuffable.GetBuffs().Has<BuffStealth>())
					{
						continue;
					}

					var distance = Vector3.Distance(unit.Position, enemy.Position);
					// Strict comparison keeps the first enemy found when distances tie.
					if (minDistance > distance)
					{
						minDistance = distance;
						closestEnemy = enemy;
					}
				}

				if (closestEnemy == null)
				{
					// Break, not continue: once no visible enemy is found, the remaining units in
					// this list are not turned either.
					break;
				}

				this.AppendStep(new StepINodeLookAt(unit, closestEnemy.GetCenterPosition(), this.degreesPerSeconds).SetInstant());
			}
			yield break;
		}
	}
}
