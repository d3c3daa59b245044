namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Tier of an equipment model, matching the blueprint level that unlocks it.
    /// </summary>
    public enum EQUIPMENT_LEVEL
    {
        LVL_1,
        LVL_2,
        LVL_3
    }
}
