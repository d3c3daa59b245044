/*
 * Turns mouse cursor or gamepad camera input into a hovered and a selected grid node on the 1x1
 * battle grid. Mouse movement and gamepad node updates both go through HoverGridNode, which raises
 * OnHovered only when the resolved node changes. Left click release and gamepad submit go through
 * SelectGridNode. GetGridNode picks the source from the active controller type: the gamepad
 * camera's node, or the cursor projected onto the floor.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.Dungeon.Input
{
	public class InputInterpreterGridNode : InputInterpreter, IInputInterpreterHoverable
	{
		/// <summary>
		/// Last node reported through OnHovered; HoverGridNode compares against it to suppress
		/// repeat events.
		/// </summary>
		private GridNode HoveredGridNode { get; set; }

		public event Action<GridNode> OnHovered;

		public event Action<GridNode> OnSelected;

		public override void CleanEvents()
		{
			OnHovered = null;
			OnSelected = null;
		}

		protected override void SetupBindings()
		{
		}

		public override IEnumerable<Type> GetDependencies()
		{
			yield return typeof(InputInterpreterMouse);
		}

		protected override void EnableDependencies()
		{
			// The four subscriptions here must match the four removals in DisableDependencies, or
			// handlers would fire after disabling.
			context.Get<InputInterpreterMouse>().OnCursorMoving += OnCursorMoving;
			context.Get<InputInterpreterMouse>().OnLeftClickUpAsButton += OnLeftClickUpAsButton;
			context.Get<InputInterpreterGamepadCamera>().OnGridNodeUpdate += OnGamepadGridNodeUpdate;
			context.Get<InputInterpreterGamepad>().OnSubmit += OnGamepadSubmit;
		}

		protected override void DisableDependencies()
		{
			context.Get<InputInterpreterMouse>().OnCursorMoving -= OnCursorMoving;
			context.Get<InputInterpreterMouse>().OnLeftClickUpAsButton -= OnLeftClickUpAsButton;
			context.Get<InputInterpreterGamepadCamera>().OnGridNodeUpdate -= OnGamepadGridNodeUpdate;
			context.Get<InputInterpreterGamepad>().OnSubmit -= OnGamepadSubmit;
		}

		void IInputInterpreterHoverable.TriggerOnHover(Vector2? screenPosition)
		{
			// With no position given, the mouse interpreter's TriggerOnCursorMoving is used
			// instead of the argument.
			if (!screenPosition.HasValue)
			{
				context.Get<InputInterpreterMouse>().TriggerOnCursorMoving();
			}
			else
			{
				cursorScreenPos = screenPosition.Value;
				UpdateCursorPosition();
			}
			// HoveredGridNode is calculated in UpdateCursorPosition

			GridNode gridNode = GetGridNode();
			
			if (gridNode == null)
			{
				OnHovered?.Invoke(null);
			}
			else
			{
				OnHovered?.Invoke(gridNode);
			}
		}

		private void OnCursorMoving(Vector2 cursorScreen)
		{
			// The position is stored first because GetGridNode reads cursorScreenPos in mouse
			// mode.
			cursorScreenPos = cursorScreen;
			UpdateCursorPosition();
		}

		private void OnLeftClickUpAsButton()
		{
			SelectGridNode();
		}

		private void OnGamepadGridNodeUpdate(GridNode gridNode)
		{
			// The node argument is ignored; GetGridNode reads the gamepad camera's node again.
			HoverGridNode();
		}

		private void OnGamepadSubmit()
		{
			SelectGridNode();
		}

		private GridNode GetGridNode()
		{
			if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
			{
				return InputInterpreterGamepadCamera.GetGridNode();
			}
			else
			{
				// The cursor is projected onto the floor plane, then looked up in the 1x1 grid;
				// with no such grid the result is null.
				Vector3 worldPosition = BattleManager.engine3D.containerCamera.ScreenToWorldPointFloor(cursorScreenPos, true);
				GridRoom grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);

				if (grid == null)
				{
					return null;
				}

				GridNode gridNode = grid.GetNode(worldPosition);

				return gridNode;
			}
		}

		private void UpdateCursorPosition()
		{
			HoverGridNode();
		}

		private void HoverGridNode()
		{
			GridNode gridNode = GetGridNode();

			// If the node is unchanged, including null to null, nothing is raised.
			if(gridNode == HoveredGridNode)
			{
				return;
			}

			if (gridNode == null)
			{
				HoveredGridNode = null;
			}
			else
			{
				HoveredGridNode = gridNode;
			}

			// Passes null when the pointer leaves the grid, so listeners can clear hover state.
			OnHovered?.Invoke(HoveredGridNode);
		}

		private void SelectGridNode()
		{
			GridNode gridNode = GetGridNode();
			// A click or submit over no node is dropped without raising OnSelected.
			if (gridNode == null)
			{
				return;
			}

			OnSelected?.Invoke(gridNode);
		}

		/// <summary>
		/// Last cursor screen position; only the mouse branch of GetGridNode uses it.
		/// </summary>
		private Vector2 cursorScreenPos;
	}
}
