/*
 * A stat line that acts as a button: a click plays the skill's use sound on the main camera and
 * dispatches a skill execute event.
 */
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Input;


namespace Mechanicus.Dungeon.UI
{
    public class UISkillInfoStatUse : UISkillInfoStat
    {
        public void OnClick()
        {          
            UnityEngine.Camera.main.gameObject.SafePlayOneShotAttached(skill.GetRefSkill().GetUseSound());
            InputEvents.OnBtnSkillExecuteClicked.Dispatch(skill, true);
        }

    }
}
