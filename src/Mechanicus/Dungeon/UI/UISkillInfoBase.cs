/*
 * Plain skill tooltip: initializing it runs the full Refresh at once.
 */
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.UI
{
    public class UISkillInfoBase : UISkillInfo<ISkill>
    {
        protected override void Initialize()
        {
            this.Refresh();
        }
    }
}
