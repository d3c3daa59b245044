/*
 * Holds the dungeon table's dimensions and the four grid directions, with helpers that reverse a
 * direction and step a 2D grid position one cell along it.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Config
{
    public static class DungeonConfig
    {
        public const float TABLE_RADIUS = 8.5f;

        public const int AWAKE_LEVEL_DIFFICULTY_0 = 0;
        public const int AWAKE_LEVEL_DIFFICULTY_1 = 2;
        public const int AWAKE_LEVEL_DIFFICULTY_2 = 4;

        public static Vector3 tableOffset = new Vector3(-1, 0, 1);

        public enum POSITION { TOP, RIGHT, BOTTOM, LEFT };

        public static POSITION Invert(POSITION position)
        {
            switch (position)
            {
                case POSITION.BOTTOM: return POSITION.TOP;
                case POSITION.TOP: return POSITION.BOTTOM;
                case POSITION.LEFT: return POSITION.RIGHT;
                case POSITION.RIGHT: return POSITION.LEFT;
            }

            // Reached only for an enum value outside the four named directions.
            return POSITION.LEFT;
        }

        /// <summary>
        /// The Vector2 is a struct passed by copy, so the caller's value stays unchanged. TOP
        /// raises y and RIGHT raises x, so (2,3) with LEFT gives (1,3).
        /// </summary>
        public static Vector2 Add(Vector2 position, POSITION direction)
        {
            switch (direction)
            {
                case POSITION.BOTTOM: position.y--; break;
                case POSITION.TOP: position.y++; break;
                case POSITION.LEFT: position.x--; break;
                case POSITION.RIGHT: position.x++; break;
            }

            return position;
        }
    }
}
