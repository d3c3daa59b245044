using Mechanicus.ArkMechanicus.Entities;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// A hub widget that shows one unit, techpriest or troop.
    /// </summary>
    public interface IUIArkMechEntityData
    {
        void Populate(EntityData data);
    }
}
