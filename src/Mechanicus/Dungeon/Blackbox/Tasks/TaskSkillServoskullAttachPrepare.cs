/*
 * Lets the player pick a target for the servoskull to attach to, draws the flight path to it, and
 * then hands the move to the execution task. When initialized, it floods the flying grid from the
 * servoskull once. It gathers reachable tactical points and destroyable nodes, traces and caches
 * the shortest path to each, and highlights them. Hover or selection, from the mouse or by cycling
 * on a gamepad, loads the cached path into `path` and shows effect text. Select then runs
 * `StartMove` with that path. `Activate` and `Deactivate` wire and unwire the input and controller
 * events, and `isDeactivated` stops HUD steps that are queued late by the coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using UnityEngine;
using Pathfinding;
using I2.Loc;
using Mechanicus.Data.Libraries;
using GridNode = ZenveVik.PathFinding.GridNode;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillServoskullAttachPrepare : TaskSkillServoskullPrepare, ITaskInitializable
    {
        /// <summary>
        /// Flood search from the servoskull's flying-grid node; `GetPath` traces back from target
        /// cells against it, so it must be calculated before any tracing.
        /// </summary>
        private FloodPath fpath;
        private FloodPathTracer fpTracer;
        /// <summary>
        /// Path to the last hovered target, taken from `cachedPaths`; `StartMove` flies this path,
        /// and it becomes null when a hovered node has no cached path.
        /// </summary>
        private GridPath path;
        private INode lastNodeHovered;
        private INodeMovable nodeMovable;
        private NodeServoskull nodeServoskull;
        private List<INodeDestroyable> destroyableNodes;
        private HashSet<INodeServoskullFollowable> nodeServoskullFollowables = new HashSet<INodeServoskullFollowable>();
        /// <summary>
        /// Set first thing in `Deactivate` so that `ShowHUD` and `ShowPath`, which may still run
        /// from coroutines or callbacks, stop adding HUD steps.
        /// </summary>
        private bool isDeactivated;
        /// <summary>
        /// Current gamepad target, changed by the shoulder buttons or the camera cursor; `OnSubmit`
        /// selects it.
        /// </summary>
        private INodeServoskullFollowable selectedTarget;
        /// <summary>
        /// Best path per candidate node, filled by `GetPath` while candidates are gathered and read
        /// in `OnHovered`; the first path stored for a node is kept.
        /// </summary>
        private Dictionary<INode, GridPath> cachedPaths = new Dictionary<INode, GridPath>();

        public TaskSkillServoskullAttachPrepare() : base() { }
        public TaskSkillServoskullAttachPrepare(INodeSkillable nodeSkillable, Data.Skills.ISkill skill) : base(nodeSkillable, skill) { }

        public override IEnumerator Execute()
        {
            // Base preparation runs before the tutorial popup for servoskull selection is queued.
            yield return base.Execute();

            // INTRO
            yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<Mechanicus.Data.Libraries.StoryLibrary>().tutoBattleSelectServoskull.messages, Saves.SaveManager.Get().dataArk.story.tutoBattleSelectServoskull));
        }
        /// <summary>
        /// Rebuilds the whole selection state. The order matters: the flood path must exist before
        /// candidates are traced, and `HideHUD` runs while `nodeServoskullFollowables` still holds
        /// the previous set, so old highlights are removed before the set is replaced.
        /// </summary>
        IEnumerator ITaskInitializable.Initialize()
        {
            yield return base.Refresh();

            // Clears any path left from an earlier run so a stale route can't be flown before a
            // new hover.
            this.path = null;

            nodeMovable = servoskull as INodeMovable;
            nodeServoskull = servoskull as NodeServoskull;
            this.selectedTarget = null;
            
            // Get FloodpathPath
            fpath = FloodPath.Construct(BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_Flying).GetNode(servoskull.GridNode.Position).graphNode);
            fpath.nnConstraint.graphMask = BattleManager.GridManager.GetGraphMask(GridManager.GRID.Grid_Flying);
            fpath.traversalProvider = nodeMovable.GetTraversalProvider();
            // The path is started and then blocked on, so the flood result is ready in the same
            // frame for the synchronous tracers in `GetPath`.
            AstarPath.StartPath(fpath);
            AstarPath.BlockUntilCalculated(fpath);

            HideHUD();

            // Calculate all INodeServoskullFollowable
            cachedPaths.Clear();
            // A fresh set is used, so `HideHUD` above still saw the old candidates.
            nodeServoskullFollowables = new HashSet<INodeServoskullFollowable>();
            yield return GetServoskullFollowableNodes();


            ShowHUD();
            // Picks the candidate nearest the camera as the default gamepad target; e.g. with
            // candidates 12 and 30 units from the camera, the 12-unit one wins. With no candidates
            // it stays null, and the gamepad branch of `OnControllerTypeChange` shows an error.
            INodeServoskullFollowable firstTarget = null;
            float distance = float.MaxValue;
            foreach (var item in nodeServoskullFollowables)
            {
                float distTemp = Vector3.Distance(item.GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);
                if (distTemp < distance)
                {
                    distance = distTemp;
                    firstTarget = item;
                }
            }
            if (firstTarget != null)
            {
                selectedTarget = firstTarget;
            }
            
            // Restricts the mouse interpreter to the gathered candidates, so hover and selection
            // events only fire for valid targets.
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeServoskullFollowable>().SetConstraints(nodeServoskullFollowables);
        }

        /// <summary>
        /// Fills `nodeServoskullFollowables` in two passes, tactical points and then destroyables,
        /// that implement the followable interface. The counter is raised to 1 and reset after each
        /// added node, so a frame passes after every addition and the pathfinding cost is spread
        /// out.
        /// </summary>
        private IEnumerator GetServoskullFollowableNodes()
        {
            int i = 0;
            // Get All TacticalPoint
            foreach (var item in GetTacticalPointNodes())
            {
                // Skip
                if (this.nodeServoskull.data.Follow == item.Get())
                {
                    continue;
                }

                INodeServoskullFollowable nodeServoskullFollowable = item as INodeServoskullFollowable;
                if (nodeServoskullFollowable != null)
                {
                    nodeServoskullFollowables.Add(nodeServoskullFollowable);

                    i++;
                    if (i >= 1)
                    {
                        i = 0;
                        yield return new CustomWaitForNextFrame();
                    }
                }
            }

            // Get All Destroyable Node
            yield return GetDestroyableNodes();
            // `destroyableNodes` has already been filtered for reachability and scan rules by
            // `GetDestroyableNodes`; Necron props are left out here on top of those rules.
            foreach (var item in this.destroyableNodes)
            {
                if (item is NodeNecronProps)
                {
                    continue;
                }

                // Skip
                if (this.nodeServoskull.data.Follow == item.Get())
                {
                    continue;
                }
                
                INodeServoskullFollowable nodeServoskullFollowable = item as INodeServoskullFollowable;
                if (nodeServoskullFollowable != null)
                {
                    nodeServoskullFollowables.Add(nodeServoskullFollowable);

                    i++;
                    if (i >= 1)
                    {
                        i = 0;
                        yield return new CustomWaitForNextFrame();
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields each collectable tactical point that has a flying path. Each `GetPath`
        /// call also stores that path in `cachedPaths`, so the cache fills only as the caller
        /// enumerates.
        /// </summary>
        private IEnumerable<INodeTacticalPointCollectable> GetTacticalPointNodes()
        {
            foreach (var item in SearchINodeTacticalPointCollectableFactory.GetAllCollectable())
            {
                if (GetPath(item) == null)
                {
                    continue;
                }
                yield return item;
            }
        }

        /// <summary>
        /// Builds `destroyableNodes` from every active destroyable. Buffs are read from the skill
        /// owner (`item`), not from the candidate. A candidate is dropped if the servoskull already
        /// follows it, if it carries `BuffDisableScan`, or if it can't be reached.
        /// </summary>
        private IEnumerator GetDestroyableNodes()
        {
            destroyableNodes = new List<INodeDestroyable>();

            INodeBuffable nodeBuffable = this.item as INodeBuffable;
            foreach (var item in SearchINodeDestroyableFactory.GetAllActive())
            {
                // Skip the followed node
                if (this.nodeServoskull.data.Follow == item.Get())
                {
                    continue;
                }
                INodeBuffable targetBuffable = item as INodeBuffable;
                if (targetBuffable != null && targetBuffable.GetBuffs().Get<BuffDisableScan>() != null)
                {
                    continue;
                }


                var path = GetPath(item);
                // A frame is yielded after every path computation, even when the path is null,
                // since each one runs blocking tracer searches.
                yield return new CustomWaitForNextFrame();
                if (path == null)
                {
                    continue;
                }


                // only for mechanicus
                if (item.GetNodePlayer() == DungeonManager.GetMechanicus() && SearchAllConstraints.NotDead(item) && nodeBuffable != null) 
                {
                    // SCAN ONLY : TechPriest
                    if (nodeBuffable.GetBuffs().Has<BuffServoskullRepair>() && item.IsTechpriest())
                    {
                        destroyableNodes.Add(item);
                        continue;
                    }

                    // SCAN ONLY : troop
                    INodeControllable nodeControllable = item as INodeControllable;
                    if (nodeControllable != null && nodeBuffable.GetBuffs().Has<BuffServoskullTroopBuff>() && nodeControllable.IsTroop())
                    {
                        destroyableNodes.Add(item);
                        continue;
                    }

                    // SCAN ONLY : TP
                    if (nodeControllable != null && nodeBuffable.GetBuffs().Has<BuffServoskullTpBuff>())
                    {
                        destroyableNodes.Add(item);
                        continue;
                    }
                }

                // All scannable
                if (item.IsScannable()) 
                {
                    destroyableNodes.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns the shortest flying path from the servoskull to any outline cell around `node`,
        /// or null when none is reachable. Each cell is traced synchronously against `fpath`, and
        /// the shortest distance found so far wins. For followable nodes, the winning path is
        /// extended with the final attach position. The result is smoothed with the servoskull's
        /// seeker and cached if the node has no entry yet.
        /// </summary>
        private GridPath GetPath(INode node)
        {
            GridPath tempPath = null;
            float distanceMin = float.MaxValue;
            List<GridNode> gridNodes = node.GetOutlineGridNodes(true);
            foreach (var gridNode in gridNodes)
            {
                FloodPathTracer fpTracer = FloodPathTracer.Construct(gridNode.Position, this.fpath);
                fpTracer.nnConstraint.graphMask = BattleManager.GridManager.GetGraphMask(GridManager.GRID.Grid_Flying);
                fpTracer.traversalProvider = nodeMovable.GetTraversalProvider();
                AstarPath.StartPath(fpTracer);
                AstarPath.BlockUntilCalculated(fpTracer);
                GridPath tempGripPath = new GridPath(BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_Flying), fpTracer);

                // No Path
                if (tempGripPath.GetLast() == null)
                {
                    continue;
                }

                // For each found gridNode, keep the one with the shortest distance (the nearest)
                if (distanceMin > tempGripPath.GetDistance())
                {
                    distanceMin = tempGripPath.GetDistance();
                    tempPath = tempGripPath;

                    // ADD : + ROTATION
                    INodeServoskullFollowable nodeServoskullFollowable = node as INodeServoskullFollowable;
                    if (nodeServoskullFollowable != null)
                    {
                        // The end point is the follow offset for the next free attach slot on the
                        // target, kept at the height of the last grid cell so the final leg stays
                        // level.
                        Vector3 posCalculation = nodeServoskullFollowable.GetContainer().position + nodeServoskullFollowable.GetOffset(SearchNodeServoskullConstraints.GetNextIndexPosition(node.Get()));
                        posCalculation.y = tempGripPath.GetLast().Position.y;
                        tempGripPath.AddPosition(posCalculation);
                    }
                }
            }

            if (tempPath == null)
            {
                return null;
            }

            // Modifiers are applied only to the winner, so the smoothing is not spent on the
            // rejected cells.
            tempPath.ApplyModifiers(nodeMovable.GetSeeker());

            if (!this.cachedPaths.ContainsKey(node))
            {
                this.cachedPaths.Add(node, tempPath);
            }

            return tempPath;
        }

        /// <summary>
        /// Switches to the servoskull game context and subscribes to controller, gamepad and
        /// mouse-interpreter events; each subscription has a matching removal in `Deactivate`.
        /// </summary>
        public override void Activate()
        {
		    base.Activate();
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillServoskull>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Called right away so the HUD matches the controller already in use, without waiting
            // for a change event.
            OnControllerTypeChange(ControllerManager.GetControllerType());

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit += OnSubmit;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnGridNodeUpdate += OnGamepadGridNodeUpdate;

            InputManager.Get<InputContextControlSkill, InputInterpreterINodeServoskullFollowable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeServoskullFollowable>().OnSelected += OnSelected;

            // The interact subtask is turned off while a target is being chosen.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
        }

        public override void Deactivate()
        {
            isDeactivated = true;
            base.Deactivate();
            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -= OnSubmit;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnGridNodeUpdate -= OnGamepadGridNodeUpdate;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeServoskullFollowable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeServoskullFollowable>().OnSelected -= OnSelected;



            // Removes all highlights, the text info and the path; `isDeactivated` is already set,
            // so no later `ShowHUD` or `ShowPath` call can show them again.
            HideHUD();

            AppendStep(new StepUIErrorMessageHide());
	    }

        /// <summary>
        /// The gamepad camera cursor moved onto a cell. The first candidate other than the current
        /// target that occupies the cell becomes the target. It is hovered without re-centering,
        /// since the camera is already there.
        /// </summary>
        private void OnGamepadGridNodeUpdate(GridNode gridNode)
        {
            {
                foreach (var item in nodeServoskullFollowables)
                {
                    if (this.selectedTarget == item) continue;

                    if (item.GetGridNodes().Contains(gridNode))
                    {
                        if (this.selectedTarget != null)
                        {
                            AppendStep(new StepHUDINodeTextInfoForceHide(this.selectedTarget));
                        }
                        this.selectedTarget = item;
                        this.OnHovered(item, false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Any controller other than gamepad drops the gamepad hover, which `OnHovered(null, …)`
        /// does by hiding text and path, and it hides the error. Gamepad re-hovers the selected
        /// target and centers on it, or shows the no-target error when none exists.
        /// </summary>
        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD) 
            {
                if (this.selectedTarget != null)
                {
                    OnHovered(null, false);
                }
                AppendStep(new StepUIErrorMessageHide());
                return;
            }


            // Only gamepad reaches here, so this condition always holds.
            if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                this.OnHovered(this.selectedTarget, true);

                if (this.selectedTarget == null)
                {
                    AppendStep(new StepUIErrorMessageShow(ScriptLocalization.UI.ErrorNoAvailableTarget, -1f));
                }
            }
        }

        /// <summary>
        /// Shoulder buttons cycle targets; nothing happens while there is no target.
        /// </summary>
        private void OnDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            if (this.selectedTarget == null) return;

            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1: PrevTarget(); break;
                case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1: NextTarget(); break;
            }
        }

        /// <summary>
        /// Steps back one target in the set's enumeration order, wrapping around: with 3 targets
        /// and the first selected, the index becomes -1 and then 2. If the current target isn't
        /// found, the index stays 0 and the first target is chosen. With one target or none,
        /// nothing changes.
        /// </summary>
        private void PrevTarget()
        {
            if (this.nodeServoskullFollowables.Count <= 1) return;

            int index = 0;
            List<INodeServoskullFollowable> asList = this.nodeServoskullFollowables.ToList();
            for (int i = 0; i < asList.Count; i++)
            {
                if (asList[i] == this.selectedTarget)
                {
                    index = i-1;
                    break;
                }
            }
            if (index < 0)
            {
                index = asList.Count - 1;
            }

            if (this.selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(this.selectedTarget));
            }
            this.selectedTarget = asList[index];
            this.OnHovered(asList[index], true);
            return;
        }
        /// <summary>
        /// Steps forward one target, wrapping around: with 3 targets and the last one selected, the
        /// index becomes 3 and then 0. A target that isn't found also leads to index 0.
        /// </summary>
        private void NextTarget()
        {
            if (this.nodeServoskullFollowables.Count <= 1) return;

            int index = 0;
            List<INodeServoskullFollowable> asList = this.nodeServoskullFollowables.ToList();
            for (int i = 0; i < asList.Count; i++)
            {
                if (asList[i] == this.selectedTarget)
                {
                    index = i+1;
                    break;
                }
            }
            if (index >= asList.Count)
            {
                index = 0;
            }

            if (this.selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(this.selectedTarget));
            }
            this.selectedTarget = asList[index];
            this.OnHovered(asList[index], true);
            return;
        }

        /// <summary>
        /// Gamepad confirm: with no target an error step is queued, otherwise the current target is
        /// selected.
        /// </summary>
        private void OnSubmit()
        {
            if (this.selectedTarget == null)
            {
                AddStepError();
                return;
            }

            Select(this.selectedTarget);
        }

        /// <summary>
        /// Mouse hover entry point; ignored in gamepad mode so that pointer events don't override
        /// the gamepad selection.
        /// </summary>
        private void OnHovered(INodeServoskullFollowable node)
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD) return;
            OnHovered(node, false);
        }
        /// <summary>
        /// Pairs a HUD text line with its color so lines can be collected first and then added to
        /// one show step.
        /// </summary>
        private struct TextInfo
        {
            public TextInfo(string text, Color color)
            {
                this.text = text;
                this.color = color;
            }

            public string text;
            public Color color;
        }
        /// <summary>
        /// Hides the previous hover's text and path and then shows them for `node`. A null node
        /// only clears `lastNodeHovered`. With `center`, the camera snaps to the node and the
        /// gamepad camera's virtual position is reset.
        /// </summary>
        private void OnHovered(INodeServoskullFollowable node, bool center)
        {
            if (this.lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(this.lastNodeHovered));
                HidePath();
            }
            if (node == null)
            {
                this.lastNodeHovered = null;
                return;
            }

            if (center)
            {
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, node.GetCenterPosition(), 0f, 20f, ()=> {
                    InputInterpreterGamepadCamera.ResetVirtualPosition();
                }).SetInstant());
            }
            
            INodeDestroyable nodeDestroyable = node as INodeDestroyable;
            INodeTacticalPointCollectable nodeTP = node as INodeTacticalPointCollectable;
            // Buffs come from the skill owner `item`, as in `GetDestroyableNodes`, not from the
            // hovered node.
            INodeBuffable targetBuffable = item as INodeBuffable;

            // Nodes outside the candidate set get no text or path.
            if (!this.nodeServoskullFollowables.Contains(node))
            {
                return;
            }

            this.lastNodeHovered = node;
            // `TryGetValue` writes into the `path` field, so a node without a cached path sets
            // `path` to null and nothing is shown; `StartMove` then exits early.
            if (this.cachedPaths.TryGetValue(this.lastNodeHovered, out this.path))
            {
                List<TextInfo> textsInfo = new List<TextInfo>();

                // SCAN + DAMAGE
                if (nodeDestroyable != null && !nodeDestroyable.IsMechanicus())
                {
                    textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Scan), Color.white));

                    if (targetBuffable != null)
                    {
                        BuffServoskullAttack buffAttack = targetBuffable.GetBuffs().Get<BuffServoskullAttack>();
                        if (buffAttack != null)
                        {
                            textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Deal_Damage, buffAttack.GetNbDamage()), ColorConstant.health));
                        }
                    }
                }

                // TROOP BUFF
                if (nodeDestroyable != null && nodeDestroyable.GetNodePlayer() == DungeonManager.GetMechanicus())
                {
                    INodeControllable nodeControllable = nodeDestroyable as INodeControllable;
                    if (nodeControllable != null)
                    {
                        if (targetBuffable != null && nodeControllable.IsTroop())
                        {
                            BuffServoskullTroopBuff buff = targetBuffable.GetBuffs().Get<BuffServoskullTroopBuff>();
                            if (buff != null)
                            {
                                textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, buff.GetAttributeDamage().GetValue()), ColorConstant.upData));
                                textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Movement, buff.GetAttributeMovement().GetValue()), ColorConstant.upData));
                                textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Critical, buff.GetAttributeCritical().GetValue()), ColorConstant.upData));
                            }
                        }

                        // TP BUFF
                        if (targetBuffable != null && !nodeControllable.IsTroop())
                        {
                            BuffServoskullTpBuff buff = targetBuffable.GetBuffs().Get<BuffServoskullTpBuff>();
                            if (buff != null)
                            {
                                textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, buff.GetAttributeDamage().GetValue()), ColorConstant.upData));
                            }

                            // TECHPRIEST BUFF
                            BuffServoskullRepair buffRepair = targetBuffable.GetBuffs().Get<BuffServoskullRepair>();
                            if (buffRepair != null)
                            {
                                textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Armor_Physic, buffRepair.GetNbArmorPhys()), ColorConstant.armorPhysical));
                                textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Armor_Energ, buffRepair.GetNbArmorEner()), ColorConstant.armorEnergetic));
                            }
                        }
                    }
                }

                // COGNITION HARVESTING
                if (nodeTP != null && SearchINodeTacticalPointCollectableConstraints.CanBeCollected(nodeTP))
                {
                    // One point by default; with `BuffServoskullExtract` it is the node's full
                    // tactical points. The value is clamped to the free cognition, e.g. 3 points
                    // with 2 free shows 2. With 0 free, a cognition-full error is shown on the
                    // owner for 1.3 seconds instead.
                    int tp = 1;
                    if (targetBuffable != null && targetBuffable.GetBuffs().Get<BuffServoskullExtract>() != null)
                    {
                        tp = nodeTP.GetTacticalPoint();
                    }
                    tp = Mathf.Clamp(tp, 0, SearchNodePlayerConstraints.GetEmptyCognition());

                    if (tp == 0)
                    {
                        AppendStep(new StepHUDINodeTextInfoShow(this.item, 1.3f).SetLine3(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Error_Cognition_Full), ColorConstant.cognitionUIColor));
                    } else
                    {
                        textsInfo.Add(new TextInfo(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Cognition, tp), ColorConstant.cognitionUIColor));
                    }
                }

                // All collected lines are added in the order above to one text step on the hovered
                // node, and the path is drawn after that step.
                StepHUDINodeTextInfoShow step = new StepHUDINodeTextInfoShow(this.lastNodeHovered, -1f);
                foreach (TextInfo textInfo in textsInfo)
                {
                    step.SetLine(textInfo.text, textInfo.color);
                }
                AppendStep(step);

                ShowPath();
            }
        }

        /// <summary>
        /// Mouse selection; ignored in gamepad mode, where `OnSubmit` selects instead.
        /// </summary>
        private void OnSelected(INode node)
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD) return;
            Select(node);
        }

        /// <summary>
        /// The node only guards against null; the move uses `path` and `lastNodeHovered` as they
        /// were set by the last hover.
        /// </summary>
        private void Select(INode node)
        {
            if (node == null)
            {
                return;
            }
            this.StartBlackboxRoutine(this.StartMove());
        }


        /// <summary>
        /// Queues a selection highlight for each candidate unless the task was deactivated during
        /// `Initialize`'s frame waits.
        /// </summary>
        private void ShowHUD()
        {
            if (isDeactivated)
            {
                return;
            }

            foreach (var item in nodeServoskullFollowables)
            {
                AppendStep(new StepHUDINodeSelectServoskull(item));
            }
        }

        /// <summary>
        /// Draws the cursor at the path's end, turned toward the target's look-at point for the
        /// next attach slot, plus a line along the path 1.5 units above the ground. Skipped after
        /// deactivation or when there is no path.
        /// </summary>
        private void ShowPath()
        {
		    if (isDeactivated)
		    {
			    return;
		    }


            if (this.path == null)
            {
                return;
            }
            List<Vector3> path = this.path.GetVectorPath();
            Vector3 posRotation = path.Last();

            INodeServoskullFollowable nodeServoskullFollowable = lastNodeHovered as INodeServoskullFollowable;
            if (nodeServoskullFollowable != null)
            {
                int indexOffset = SearchNodeServoskullConstraints.GetNextIndexPosition(lastNodeHovered.Get());
                posRotation = nodeServoskullFollowable.GetLookAtTarget(indexOffset).position;
            }

            Color color = ColorConstant.defaultWorldColor;
            AppendStep(new StepHUDCursorShow(path.Last(), servoskull.GetNodeRenderer(), posRotation, Vector3.up * 1.5f, 1f, color));

            AppendStep(new StepHUDLineDraw(servoskull, path, color, 4f, Vector3.up * 1.5f, ZenveVik.AssetLibrary.AssetLibrary.Get<HUDLibrary>().matPathLine, servoskull));
        }

        /// <summary>
        /// Exits when there is no path or no live servoskull. The camera then follows the
        /// servoskull's current position through a lambda that is read each update. The attach
        /// execution must finish before the skill-end task closes the skill.
        /// </summary>
        private IEnumerator StartMove()
        {
            if (this.path == null || this.servoskull == null || servoskull.Get() == null)
            {
                yield break;
            }

            // The node to follow comes from the last hovered target and stays null when nothing
            // was hovered.
            Node follow = null;
            if (lastNodeHovered != null)
            {
                follow = lastNodeHovered.Get();
            }

            AppendStep(new StepCameraFollow(BattleManager.engine3D.containerCamera, ()=> { return servoskull.Get().transform.position; }, 0f, 5f));

            AppendStep(new StepFmodEventPlayOneShot("event:/UI/M_UI_Move", 0f, null));
            // execute skill servoskull
            yield return this.Execute(new TaskSkillServoskullAttachExecute(this.item, this.skill, this.path, follow));
            // close task
            yield return this.Execute(new TaskINodeSkillableSkillEnd(this.item, this.skill));
        }

        /// <summary>
        /// Removes highlights for the current candidate set and force-hides text on both the
        /// hovered and the selected target, since they can differ.
        /// </summary>
        private void HideHUD()
        {
            foreach (var item in nodeServoskullFollowables)
            {
                AppendStep(new StepHUDINodeUnSelectServoskull(item));
            }

            if (this.lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(this.lastNodeHovered));
            }

            if (this.selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(this.selectedTarget));
            }

            HidePath();
        }

        /// <summary>
        /// Hides the cursor and the servoskull's path line together, because `ShowPath` always
        /// shows both.
        /// </summary>
        private void HidePath()
        {
            AppendStep(new StepHUDCursorHide());
            AppendStep(new StepHUDLineHide(servoskull));
        }
    }
}
