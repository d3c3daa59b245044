using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.TimeManager;
using I2.Loc;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Input;
using Mechanicus.Config;

#pragma warning disable 0414

namespace Mechanicus.Contexts {
//------------------------------------------------------------------------------
// G A M E   C O N T E X T   B E H A V I O U R   C A M E R A   D I S A B L E   M O V E   G A M E P A D 
//------------------------------------------------------------------------------
public class GameContextBehaviourCameraDisableMoveGamepad
		 : GameContextBehaviour
{
	//------------------------------------------------------------------------------
	public GameContextBehaviourCameraDisableMoveGamepad()

	{
	}
	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		// Without a camera task nothing is touched, so the interpreter flag stays as it was.
		// Disable uses the same guard, which keeps the two sides balanced as long as the task
		// exists at both times.
		if (BlackboxManager.cameraTask != null)
		{
			BlackboxManager.cameraTask.SetActiveMoveGamepad(false);
			// The camera task and the gamepad camera interpreter are both switched off, so gamepad
			// input cannot pan the camera by either path.
			InputInterpreterGamepadCamera.SetCameraDisable(true);
		}
	}
	//------------------------------------------------------------------------------
	public override void Disable(GameContextSystem.INDEX index)
	{
		if (BlackboxManager.cameraTask != null)
		{
			// This turns movement back on unconditionally. If an outer context had also disabled
			// it, this still re-enables it, because nothing counts how many contexts asked.
			BlackboxManager.cameraTask.SetActiveMoveGamepad(true);
			InputInterpreterGamepadCamera.SetCameraDisable(false);
		}

	}
	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}
} // class GameContextBehaviourCameraDisableMoveGamepad 
} // namespace Mechanicus.Contexts 
