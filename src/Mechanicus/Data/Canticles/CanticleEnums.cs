namespace Mechanicus.Data.Canticles
{
    /// <summary>
    /// The prayers; each one exists at every CANTICLE_LEVEL as its own Canticle asset.
    /// </summary>
    public enum CANTICLE
    {
        LITANY_OF_LIFE,
        BENEDICTION_OF_THE_OMNISCIENCE,
        CANT_OF_THE_CRAFT,
        CHANT_OF_THE_REMORSELESS_FIST,
        INCANTATION_OF_THE_IRON_SOUL,
        LITANY_OF_THE_ELECTROMANCER,
        SHROUDPSALM
    }

    /// <summary>
    /// Strength of a prayer; the shop shows one label per level.
    /// </summary>
    public enum CANTICLE_LEVEL
    {
        LVL_1,
        LVL_2,
        LVL_3
    }
}
