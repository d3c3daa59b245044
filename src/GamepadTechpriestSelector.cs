/*
 * Lets a gamepad move a highlight between the ark team's techpriest slots and its unlocked troop
 * slots, and activate the highlighted one. On enable it maps each eligible slot to its world (x,
 * z) position, highlights the first one, and subscribes to controller-type and game-context
 * changes. Each frame, while a gamepad is in use and the ark cohort context is active, stick input
 * moves to the nearest slot lying roughly in the pushed direction, limited by a cooldown. The
 * submit button clicks the current slot, and the controller helper's sixth action prompt follows
 * whether that slot is clickable.
 */
using ZenveVik.GameSystems.Contexts;
using Mechanicus.ArkMechanicus;
using Mechanicus.Config.I2Localization;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GamepadTechpriestSelector : MonoBehaviour
{
    [SerializeField]
    Camera cam;
    [ShowInInspector] bool ShowControllerHelper;
    Vector3 gamepadDirection;
    [Range(0, 1)]
    [SerializeField]
    float gamepadSensibility;
    [ShowInInspector]
    public Dictionary<ISelectableSlot, Vector2> techByDistance = new Dictionary<ISelectableSlot, Vector2>();
    [ShowInInspector]
    ISelectableSlot currentSelectable;
    /// <summary>
    /// Projects the current slot onto the x-z plane, the same space as the values stored in
    /// techByDistance.
    /// </summary>
    Vector2 CurrentlySelectedScreenPos
    {
        get
        {
            Vector3 currentPos = currentSelectable.SlotTransform.transform.position;
            return new Vector2(currentPos.x, currentSelectable.SlotTransform.transform.position.z);
        }
    }

    [SerializeField]
    ArkMechSectorTeam arkMechSectorTeam;


    [SerializeField]
    private float SelectionInterval;
    private float CurrentSelectionDelta;

    /// <summary>
    /// Clears the highlights of the old map before rebuilding it, then takes the first key
    /// enumerated. First throws if no slot qualified. The highlight is shown only when a gamepad is
    /// the active controller.
    /// </summary>
    public void Init()
    {
        DeselectAll();

        TechpriestMapByDistance();
        currentSelectable = techByDistance.Keys.First();
        if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
        {
            currentSelectable.OnMouseEnter();
        }
    }

    void OnEnable()
    {
        Init();
        ControllerManager.OnControllerTypeChange += ControllerManager_OnControllerTypeChange;
        GameContextSystem.OnUpdateContext += GameContextSystemOnUpdateContext;
        // Called once directly so ShowControllerHelper matches the current context without waiting
        // for the next change event.
        GameContextSystemOnUpdateContext();
        GamepadTechpriestSelectorOnCharacterChanged();

        CurrentSelectionDelta = 0;
    }

    void OnDisable()
    {
        ControllerManager.OnControllerTypeChange -= ControllerManager_OnControllerTypeChange;
        GameContextSystem.OnUpdateContext -= GameContextSystemOnUpdateContext;
    }

    void ControllerManager_OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE obj)
    {
        if (obj == ControllerManager.CONTROLLER_TYPE.MOUSE)
        {
            // Switching to the mouse clears every gamepad highlight. Switching back does not
            // restore one until the stick moves again.
            techByDistance.Select(x => x.Key).ToList().ForEach(x => x.OnMouseExit());
        }
    }

    private void GamepadTechpriestSelectorOnCharacterChanged()
    {
        if (!ShowControllerHelper)
            return;

        // A slot with no IClickableSlot beneath it clears the action prompt. A null SlotTransform
        // falls through to the customize prompt.
        if (currentSelectable.SlotTransform != null
            && currentSelectable.SlotTransform.GetComponentInChildren<IClickableSlot>() == null)
        {
            ControllerManager.ControllerHelper.SetAction6(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
            return;
        }

        ControllerManager.ControllerHelper.SetAction6(I2.Loc.ScriptLocalization.DlcHeretek.ActionCustomize,
            I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
    }

    private void GameContextSystemOnUpdateContext()
    {
        if (GameContextSystem.HasContext(GameContext<GameContextArkCohort>.Instance))
        {
            ShowControllerHelper = true;
            GamepadTechpriestSelectorOnCharacterChanged();
        }
        else
        {
            ShowControllerHelper = false;
        }
    }

    void Update()
    {
        if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.MOUSE)
        {
            return;
        }

        if (!GameContextSystem.HasContext(GameContext<GameContextArkCohort>.Instance))
        {
            return;
        }


        // Only stick selection waits for the cooldown; the submit check runs every frame.
        if (CanSelect())
        {
            SelectTechpriest();
        }
        ClickOnCurrentPriest();
    }

    /// <summary>
    /// Returns true only when the cooldown is exactly zero. Otherwise it subtracts this frame's
    /// delta and clamps the result at zero. Example: with an interval of 0.25 and 0.1-second frames
    /// the value goes 0.15, 0.05, then 0 (clamped), so three frames return false and the fourth
    /// returns true.
    /// </summary>
    private bool CanSelect()
    {
        if (CurrentSelectionDelta == 0)
            return true;

        CurrentSelectionDelta = CurrentSelectionDelta - Time.deltaTime;
        CurrentSelectionDelta = CurrentSelectionDelta < 0 ? 0 : CurrentSelectionDelta;

        return false;
    }

    private void ClickOnCurrentPriest()
    {
        var rewiredPlayer = ControllerManager.Player;
        if (rewiredPlayer == null)
            return;

        if (!rewiredPlayer.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.SUBMIT)))
            return;

        // Only an IClickableSlot on the slot transform itself is clicked; if there is none,
        // nothing happens.
        var clickable = currentSelectable.SlotTransform.GetComponent<IClickableSlot>();
        if (clickable != null)
            clickable.OnMouseUpAsButton();
    }

    private void SelectTechpriest()
    {
        var rewiredPlayer = ControllerManager.Player;
        if (rewiredPlayer == null)
            return;

        // Maps stick input onto the slot plane: x takes the negated left-stick vertical axis, so
        // pushing up points toward smaller world x.
        gamepadDirection.y = rewiredPlayer.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE));
        gamepadDirection.x = -rewiredPlayer.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_STICK_VERTICAL));

        // Dead zone: input shorter than 0.5 is ignored. Longer input is normalized so that the dot
        // product below is a plain cosine.
        if (gamepadDirection.magnitude < 0.5f)
            return;

        gamepadDirection = (gamepadDirection).normalized;

        // Keeps slots other than the current one whose direction falls inside the sensibility
        // cone, nearest first. Example: with sensibility 0.5, a slot 60 degrees off the stick has
        // a dot of 0.5 and is kept, while one 70 degrees off (about 0.34) is dropped.
        var directionMatches = techByDistance
            .Where(kv => kv.Key != currentSelectable)
            .Select(kv =>
            {
                var dir = (kv.Value - CurrentlySelectedScreenPos).normalized;
                var dot = Vector2.Dot(dir, (Vector2)gamepadDirection);
                return new KeyValuePair<ISelectableSlot, float>(kv.Key, dot);
            })
            .Where(kv => kv.Value >= gamepadSensibility)
            .OrderBy(kv =>
            {
                var pos = kv.Key.SlotTransform.position;
                var vector2 = new Vector2(pos.x, pos.z);
                return Vector2.Distance(vector2, CurrentlySelectedScreenPos);
            }).ToList();

        // With no slot in that direction, both the selection and the cooldown stay unchanged, so
        // the next frame tries again.
        if(directionMatches.Count == 0)
        {
            return;
        }

        // Clears every highlight before setting the new one, so only one slot shows as selected.
        techByDistance
            .Select(x => x.Key)
            .ToList()
            .ForEach(x => x.OnMouseExit());

        currentSelectable = directionMatches.First().Key;

        currentSelectable.OnMouseEnter();
        GamepadTechpriestSelectorOnCharacterChanged();

        CurrentSelectionDelta = SelectionInterval;
    }

    /// <summary>
    /// Adds team slots that hold a techpriest, then troop slots whose tier 1 is unlocked.
    /// Dictionary.Add throws on a duplicate key, so each slot must expose its own ISelectableSlot.
    /// </summary>
    private void TechpriestMapByDistance()
    {
        techByDistance.Clear();
        for (int i = 0; i < arkMechSectorTeam.teamSlots.Count; i++)
        {
            var teamSlot = arkMechSectorTeam.teamSlots[i];
            if (!teamSlot.HasTechpriest)
                continue;

            var selectableSlot = teamSlot.GetComponentInChildren<ISelectableSlot>();

            techByDistance.Add(selectableSlot, new Vector2(
                selectableSlot.SlotTransform.position.x,
                selectableSlot.SlotTransform.position.z));
        }

        for (int i = 0; i < arkMechSectorTeam.troopSlots.Count; i++)
        {
            var troopSlot = arkMechSectorTeam.troopSlots[i];
            if (!troopSlot.IsUnlocked())
                continue;

            var selectableSlot = troopSlot.GetComponentInChildren<ISelectableSlot>();

            techByDistance.Add(selectableSlot, new Vector2(
                selectableSlot.SlotTransform.position.x,
                selectableSlot.SlotTransform.position.z));
        }
    }

    /// <summary>
    /// Only reaches slots in the current map, so it must run before the map is cleared and rebuilt.
    /// </summary>
    private void DeselectAll()
    {
        foreach (var item in techByDistance.Keys)
        {
            item.OnMouseExit();
        }
    }
}
