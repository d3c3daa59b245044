/*
 * Lets a unit aim a cone-shaped area skill and then fire it. Activate switches the game context,
 * turns off gamepad camera snapping and subscribes to mouse and gamepad input in the skill input
 * context; Deactivate undoes these and hides the HUD. Each cursor or stick move sets a target
 * position at the caster's center height, turns the cone mesh toward it and rebuilds the target
 * search, clearing HUD marks on targets that dropped out and showing selection, aim lines,
 * predicted damage and grid nodes for the rest. A click or submit with at least one target and an
 * executable attack runs the attack task and then the skill end task. Initialize must run first,
 * since every search reads the target behaviour it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using ZenveVik.Utils.Decals;
using I2.Loc;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils.I2Localization;
namespace Mechanicus.Dungeon.Blackbox.Tasks
{
public abstract class TaskSkillAttackConeAreaTargetsPrepare : TaskSkillAttackPrepare, ITaskInitializable
{
	/// <summary>
	/// World point being aimed at; both input handlers overwrite its y with the caster's center
	/// height.
	/// </summary>
	protected Vector3 targetPosition;
	private SkillBehaviourTarget bTarget;
	private UnlitConeObject coneShape;
	/// <summary>
	/// Replaced with a new search on every refresh; SetSearch can seed it before the first one.
	/// </summary>
	protected TargetDestroyableSearch search;
	private DamageConstant.DAMAGE_TYPE damageType;
	private SkillBehaviourTargetInfoValue targetDamageValue;
	
	protected TaskSkillAttackConeAreaTargetsPrepare() : base()
	{
	}
	
	protected TaskSkillAttackConeAreaTargetsPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
	{
	}
	
	/// <summary>
	/// Caches the target behaviour, damage type and first target value, then clears any HUD left by
	/// a search already set through SetSearch.
	/// </summary>
	IEnumerator ITaskInitializable.Initialize()
	{
		this.bTarget = this.skill.Get<SkillBehaviourTarget>();
		this.damageType = this.skill.GetDamageType();
		this.targetDamageValue = this.skill.GetFirstTargetValue();
		this.HideUi(true);
		yield break;
	}
	
	public override IEnumerator Execute()
	{
		// After the base steps, one refresh draws the first state from the current target position
		// without waiting for input.
		yield return base.Execute();
		this.RefreshRadius();
		yield break;
	}
	
	public override void Activate()
	{
		base.Activate();
		// Remove interaction in blackbox
		BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
		// Change context to not conflict with HUD auto-show
		AppendStep(new StepGameContext(GameContext<GameContextBattleSkillAttackConeAreaTargetsPrepare>.Instance, GameContextSystem.INDEX.SUB1));
		// Remove snapping on gamepad camera
		InputInterpreterGamepadCamera.SetSnapping(false);
		// Start Monitoring cursor
		InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnCursorMoving += this.OnCursorMoving;
		InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnLeftClickUpAsButton += this.OnLeftClickUpAsButton;
		InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnLeftStickAxis += this.OnLeftStickMoving;
		// Gamepad submit goes to the same handler as a mouse click, so both confirm the attack.
		InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit += this.OnLeftClickUpAsButton;
	}
	
	public override void Deactivate()
	{
		base.Deactivate();
		// Remove change context
		AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));
		// Restore snapping on gamepad camera
		InputInterpreterGamepadCamera.SetSnapping(true);
		// Dispose Monitoring cursor
		InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnCursorMoving -= this.OnCursorMoving;
		// Unsubscribing removes the same handlers that Activate added.
		InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnLeftClickUpAsButton -= this.OnLeftClickUpAsButton;
		InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnLeftStickAxis -= this.OnLeftStickMoving;
		InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -= this.OnLeftClickUpAsButton;
		// The HUD is cleared only after input is detached, so no handler runs against a search
		// whose marks are gone.
		HideUi(false);
	}
	
	private void ShowUi()
	{
		foreach (TargetDestroyableInfo targetDestroyableInfo in this.search.GetTargets())
		{
			AppendStep(new StepHUDINodeSelect(targetDestroyableInfo.GetTarget()));
			AppendStep(new StepHUDINodeAimTarget(targetDestroyableInfo.GetTarget(), this.item.GetCenterPosition(), targetDestroyableInfo.GetTarget().GetCenterPosition(), 1f));
			// The damage preview is shown only when the skill has a target value and a damage type
			// other than NONE.
			if (this.targetDamageValue != null && this.damageType != DamageConstant.DAMAGE_TYPE.NONE)
			{
				ValueRangeInt predictedDamages = targetDestroyableInfo.GetTarget().GetPredictedDamages(damageType, targetDamageValue);
				// Friendly fire is flagged when the caster's and target's factions compare as
				// SAME.
				StepHUDINodeTextInfoShow stepHUDINodeTextInfoShow = new StepHUDINodeTextInfoShow(targetDestroyableInfo.GetTarget(), -1f).SetLineDamage(targetDestroyableInfo.GetTarget().GetPredictedDamagesText(predictedDamages), this.damageType).SetDead(targetDestroyableInfo.GetTarget().GetPredictedDeath(predictedDamages)).SetFriendlyFire(this.item.GetPlayer().Faction.Compare(targetDestroyableInfo.GetTarget().GetPlayer().Faction) == Faction.RELATION_TYPE.SAME);
				if (this.item.IsIgnoringArmor(this.skill, this.damageType))
				{
					stepHUDINodeTextInfoShow.SetLine(ScriptLocalization.HUD.IgnoreArmor, Color.white);
				}
				// The current and maximum armor-break counts fill the localized text.
				if (this.item.GetBreakingArmor(this.skill, out int actualCount, out int maxCount))
				{
					stepHUDINodeTextInfoShow.SetLine(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Break_Armors, new object[] { actualCount, maxCount }), Color.white);
				}
				AppendStep(stepHUDINodeTextInfoShow);
			}
		}
		if (this.search != null)
		{
			AppendStep(new StepHUDGridRadiusNodeShow(this.search.GetNodes(), delegate (HUDRadiusNode node)
			{
				node.SetColor(ColorConstant.gridNodeEnemyColor);
			}));
		}
		// The cone is built once and reused across refreshes until HideUi destroys it; it is
		// parented under the HUD world's SUB1 object.
		if (this.coneShape == null)
		{
			this.coneShape = UnityEngine.Object.Instantiate<UnlitConeObject>(AssetLibrary.Get<ShapeLibrary>().prefabConeArea, this.item.GetCenterPosition(), Quaternion.identity, HUDManager.HUDWorld.GetHud<HUDObject>(HUDWorld.HUD_INDEX.SUB1).transform);
			// The default target info's area range is read as a cone to size the mesh.
			AreaRangeCone areaRangeCone = this.bTarget.GetDefaultInfo().GetAreaRange() as AreaRangeCone;
			this.coneShape.SetAngle(areaRangeCone.GetAngle());
			if (areaRangeCone.HasYConstraint())
			{
				// Height spans the Y constraint, e.g. a range from -1 to 3 gives 4; without a
				// constraint it is 10.
				this.coneShape.SetHeight(areaRangeCone.GetYConstraint().Max - areaRangeCone.GetYConstraint().Min);
			}
			else
			{
				this.coneShape.SetHeight(10f);
			}
			// Length is twice the range's maximum, e.g. a maximum of 5 gives 10.
			this.coneShape.SetLength(areaRangeCone.GetRange().Max * 2f);
		}
	}
	
	private void HideUi(bool refresh = false)
	{
		this.HideTargets();
		if (this.search != null)
		{
			AppendStep(new StepHUDGridRadiusNodeHide(this.search.GetNodes()));
		}
		if (this.coneShape != null)
		{
			UnityEngine.Object.Destroy(this.coneShape.gameObject);
			this.coneShape = null;
		}
	}
	
	/// <summary>
	/// Removes selection, aim line and text info from every current target, leaving the search
	/// itself untouched.
	/// </summary>
	private void HideTargets()
	{
		if (this.search == null)
		{
			return;
		}
		foreach (TargetDestroyableInfo targetDestroyableInfo in this.search.GetTargets())
		{
			AppendStep(new StepHUDINodeUnSelect(targetDestroyableInfo.GetTarget()));
			AppendStep(new StepHUDINodeUnAimTarget(targetDestroyableInfo.GetTarget()));
			AppendStep(new StepHUDINodeTextInfoForceHide(targetDestroyableInfo.GetTarget()));
		}
	}
	
	private void OnCursorMoving(Vector2 cursorScreenPos)
	{
		// The cursor is projected onto the floor, then y is pinned so the cone does not tilt.
		this.targetPosition = BattleManager.engine3D.containerCamera.ScreenToWorldPointFloor(cursorScreenPos, true);
		this.targetPosition.y = this.item.GetCenterPosition().y;
		this.RefreshRadius();
	}
	
	private void OnLeftStickMoving(Vector2 cursorScreenPos)
	{
		// The stick's axis value is not used; the aim follows the camera's virtual position.
		this.targetPosition = InputInterpreterGamepadCamera.GetVirtualPosition();
		this.targetPosition.y = this.item.GetCenterPosition().y;
		this.RefreshRadius();
	}
	
	private void RefreshRadius()
	{
		// On the first refresh the cone does not exist yet, so it stays unrotated until the next
		// input.
		if (this.coneShape != null)
		{
			this.coneShape.transform.LookAt(this.targetPosition, Vector3.up);
			// LookAt aims the cone, then its yaw is reduced by 90 degrees while pitch and roll
			// stay as LookAt set them.
			this.coneShape.transform.localEulerAngles = new Vector3(this.coneShape.transform.localEulerAngles.x, this.coneShape.transform.localEulerAngles.y - 90f, this.coneShape.transform.localEulerAngles.z);
		}
		this.SearchTargets();
	}
	
	public void SetSearch(TargetDestroyableSearch search, Vector3 targetPosition)
	{
		this.search = search;
		this.targetPosition = targetPosition;
	}

	private void SearchTargets()
	{
		// Previous targets are kept so those no longer hit can be unmarked.
		var lastTargets = new HashSet<INodeDestroyable>();

		if (search != null)
		{
			foreach(var target in search.GetTargets())
			{
				lastTargets.Add(target.GetTarget());
			}
		}

		this.search = new TargetDestroyableSearch(item, bTarget.GetDefaultInfo());
		this.search.SetLookAt(this.targetPosition);
		// The caster is excluded so it never targets itself.
		this.search.AddExcludedTarget(this.item as INodeDestroyable);
		this.search.SearchTarget(true);
		// The caster's own grid nodes are removed from the highlighted area.
		foreach (GridNode gridNode in this.item.GetGridNodes())
		{
			this.search.GetNodes().Remove(gridNode);
		}
		
		// E.g. previous {A, B} and new {B, C} leaves {A}, so only A is unmarked; ShowUi then marks
		// B and C.
		foreach (var target in search.GetTargets())
		{
			lastTargets.RemoveWhere(destroyable => destroyable == target.GetTarget());
		}

		foreach (var target in lastTargets)
		{
			AppendStep(new StepHUDINodeUnSelect(target));
			AppendStep(new StepHUDINodeUnAimTarget(target));
			AppendStep(new StepHUDINodeTextInfoForceHide(target));
		}
		
		this.ShowUi();
	}
	
	private void OnLeftClickUpAsButton()
	{
		// An empty target list or an attack that cannot run produces an error step and no attack.
		if (this.search.GetTargets().Count == 0)
		{
			this.AddStepError();
			return;
		}
		if (!this.skill.GetBehaviourTask().IsAttackExecutable())
		{
			this.AddStepError();
			return;
		}
		Camera.main.gameObject.SafePlayOneShotAttached("event:/UI/M_UI_EnemySelection");
		this.StartBlackboxRoutine(Attack());
	}
	
	private IEnumerator Attack()
	{
		// The attack task runs to completion before the skill end task starts.
		ITaskNodeSkillableSkillAttack task = this.GetTask(this.skill);
		yield return Execute(task);
		yield return Execute(new TaskINodeSkillableSkillEnd(this.item, this.skill));
		yield break;
	}
	
	/// <summary>
	/// Fills the skill's attack execution task with every current search target, then lets
	/// subclasses add more through the hook.
	/// </summary>
	public ITaskNodeSkillableSkillAttack GetTask(ISkill skillAttackExecutable)
	{
		ITaskNodeSkillableSkillAttack taskAttackExecute = skillAttackExecutable.GetBehaviourTask().GetTaskAttackExecute();
		foreach (TargetDestroyableInfo target in this.search.GetTargets())
		{
			taskAttackExecute.AddTargetInfo(target);
		}
		this.AddAdditionnalInfo(taskAttackExecute);
		return taskAttackExecute;
	}
	
	/// <summary>
	/// Empty hook that subclasses override to put extra data on the attack task before it runs.
	/// </summary>
	protected virtual void AddAdditionnalInfo(ITaskNodeSkillableSkillAttack task)
	{
	}
}
}
