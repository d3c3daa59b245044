namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// A hub window that holds the skill list of the techpriest it shows.
    /// </summary>
    public interface IUISkillMetaContainer
    {
        UISkillsMeta GetSkillsMeta();
    }
}
