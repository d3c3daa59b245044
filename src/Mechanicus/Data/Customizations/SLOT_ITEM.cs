namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Look variant shown in a slot; DEFAULT is the techpriest's own part.
    /// </summary>
    public enum SLOT_ITEM
    {
        DEFAULT,
        A,
        B,
        C,
        D,
        E,
        F
    }
}
