namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Places on a techpriest where a body part or a piece of equipment goes. NONE is the value of
    /// equipment that is not plugged anywhere and of a skill tree node with no slot chosen yet.
    /// </summary>
    public enum SLOT
    {
        NONE,
        HEAD,
        ARMS,
        TORSO,
        LEGS,
        HANDS,
        WEAPON_LEFT,
        WEAPON_RIGHT,
        BACKPACK_1,
        BACKPACK_2,
        BACKPACK_3,
        TENTACLE_LEFT,
        TENTACLE_RIGHT
    }
}
