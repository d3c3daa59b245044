namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Model of the equipment drawn in a slot; NONE shows no equipment there.
    /// </summary>
    public enum EQUIPMENT
    {
        NONE,
        ARC_PISTOL,
        ARC_RIFLE,
        ARC_SCOURGE,
        COGNIS_FLAMMER,
        ERADICATION_RAY,
        FLECHETTE_BLASTER,
        GALVANIC_RIFLE,
        GAMMA_PISTOL,
        HEAVY_ARC_RIFLE,
        INCENDINE_COMBUSTOR,
        MACRO_PISTOL,
        PHOSPHOR_BLAST_PISTOL,
        PHOSPHOR_SERPENTA,
        PLASMA_CALIVER,
        RADIUM_CARBINE,
        SOLAR_ATOMISER,
        TORSION_CANNON,
        VOLKITE_BLASTER,
        POWER_AXE,
        TRANSONIC_BLADES,
        MECHADENDRITE,
        SERVO_ARM,
        SERVOSKULL,
        COG_OCCULTARIS
    }
}
