using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Tooltip body for one skill, built by UISkillInfoContainer. Initialize binds the skill and
    /// activates the body; Refresh redraws it from the skill's current values.
    /// </summary>
    public interface IUISkillInfo
    {
        void Initialize(ISkill skill);

        void Show();

        void Refresh();
    }
}
