/*
 * Awake gauge popup whose Refresh updates only the gauge, never the modifier buttons.
 */
namespace Mechanicus.Dungeon.UI
{
    public class UIAwakeLevelPopup : UIAwakeLevel
    {
        public override void Refresh()
        {
            RefreshGauge();
        }
    }
}
