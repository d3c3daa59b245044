namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// A hub widget that shows one techpriest.
    /// </summary>
    public interface IUIArkMechTechpriest
    {
    }
}
