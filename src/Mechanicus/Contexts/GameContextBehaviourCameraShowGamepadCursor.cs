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
// G A M E   C O N T E X T   B E H A V I O U R   C A M E R A   S H O W   G A M E P A D   C U R S O R 
//------------------------------------------------------------------------------
public class GameContextBehaviourCameraShowGamepadCursor
		 : GameContextBehaviour
{
	//------------------------------------------------------------------------------
	private HUDGamepadCursor.STATE state;
	//------------------------------------------------------------------------------
	public GameContextBehaviourCameraShowGamepadCursor(HUDGamepadCursor.STATE state)
	{
		// The same state is used to show the cursor and to hide it, so a context always hides the
		// cursor variant it showed.
		this.state = state;
	}
	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		if (BlackboxManager.cameraTask != null)
		{
			// When there is no camera task the cursor is simply not shown, and no error is raised.
			BlackboxManager.cameraTask.SetShowGamepadCursor(true, state);
		}
	}
	//------------------------------------------------------------------------------
	public override void Disable(GameContextSystem.INDEX index)
	{
		if (BlackboxManager.cameraTask != null)
		{
			BlackboxManager.cameraTask.SetShowGamepadCursor(false, state);
		}
	}
	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}
} // class GameContextBehaviourCameraShowGamepadCursor 
} // namespace Mechanicus.Contexts 
