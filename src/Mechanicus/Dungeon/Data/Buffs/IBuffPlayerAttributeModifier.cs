using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Player buff that gives each of the player's units one attribute modifier. The same
    /// modifier is returned on every call, so what the add task gives the remove task takes back.
    /// </summary>
    public interface IBuffPlayerAttributeModifier
    {
        Attribute GetAttribute();
    }
}
