using UnityEngine;

namespace Mechanicus.Data.Constants
{
    /// <summary>
    /// Colours shared by the battle texts, the grid highlights and the localized colour tags.
    /// </summary>
    public static class ColorConstant
    {
        //----------STATS
        /// <summary>
        /// A value that rises, such as a buff to damage or movement.
        /// </summary>
        public static Color upData = new Color(0.30f, 0.85f, 0.25f, 1f);

        /// <summary>
        /// A value that falls, such as a debuff.
        /// </summary>
        public static Color downData = new Color(0.90f, 0.20f, 0.15f, 1f);

        public static Color health = new Color(0.86f, 0.13f, 0.13f, 1f);

        public static Color armorPhysical = new Color(0.96f, 0.73f, 0.16f, 1f);

        public static Color armorEnergetic = new Color(0.20f, 0.55f, 1f, 1f);

        /// <summary>
        /// Lighter than armorEnergetic, so it stays readable inside texts.
        /// </summary>
        public static Color armorEnergeticText = new Color(0.45f, 0.72f, 1f, 1f);

        //----------COGNITION
        public static Color cognitionUIColor = new Color(0.18f, 0.85f, 0.85f, 1f);

        public static Color cognitionWorldColor = new Color(0.10f, 0.70f, 0.75f, 1f);

        //----------ACTIONS
        public static Color attackColor = new Color(1f, 0.45f, 0.10f, 1f);

        /// <summary>
        /// A use that costs no action.
        /// </summary>
        public static Color freeActionUse = new Color(0.35f, 0.90f, 0.35f, 1f);

        public static Color disableSkill = new Color(0.45f, 0.45f, 0.45f, 1f);

        public static Color msgActionStandard = Color.white;

        public static Color msgActionForbidden = new Color(0.95f, 0.25f, 0.20f, 1f);

        //----------GRID
        public static Color defaultWorldColor = Color.white;

        public static Color defaultSpawnColor = new Color(0.30f, 0.75f, 1f, 1f);

        public static Color gridNodeAllyColor = new Color(0.30f, 0.85f, 0.30f, 1f);

        public static Color gridNodeEnemyColor = new Color(0.90f, 0.20f, 0.15f, 1f);

        //----------MATERIALS
        /// <summary>
        /// Noosphere glow of a Mechanicus model fighting on the enemy side.
        /// </summary>
        public static Color materialNoosphereColorEnemy = new Color(0.85f, 0.15f, 0.10f, 1f);
    }
}
