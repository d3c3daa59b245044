namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Steps on different layers play side by side; steps on one layer play one after another.
    /// </summary>
    public static class TimelineConfig
    {
        public const int NB_CHARACTER_LAYERS = 16;
        public const int NB_INTERACTIVE_LAYERS = 16;

        public enum LAYER
        {
            DEFAULT = 0,

            CHARACTER_1 = 100,
            CHARACTER_2,
            CHARACTER_3,
            CHARACTER_4,
            CHARACTER_5,
            CHARACTER_6,
            CHARACTER_7,
            CHARACTER_8,
            CHARACTER_9,
            CHARACTER_10,
            CHARACTER_11,
            CHARACTER_12,
            CHARACTER_13,
            CHARACTER_14,
            CHARACTER_15,
            CHARACTER_16,

            INTERACTIVE_1 = 200,
            INTERACTIVE_2,
            INTERACTIVE_3,
            INTERACTIVE_4,
            INTERACTIVE_5,
            INTERACTIVE_6,
            INTERACTIVE_7,
            INTERACTIVE_8,
            INTERACTIVE_9,
            INTERACTIVE_10,
            INTERACTIVE_11,
            INTERACTIVE_12,
            INTERACTIVE_13,
            INTERACTIVE_14,
            INTERACTIVE_15,
            INTERACTIVE_16
        }

        /// <summary>
        /// Lanes inside one layer; steps on different sub layers of a layer also play side by
        /// side.
        /// </summary>
        public enum SUB_LAYER
        {
            DEFAULT = 0,
            SUB_1,
            SUB_2,
            SUB_3
        }

        /// <summary>
        /// One layer per character, from index 0. Indexes past the last layer wrap around, so the
        /// 17th character shares the layer of the first.
        /// </summary>
        public static LAYER GetCharacterLayer(int index)
        {
            return LAYER.CHARACTER_1 + Wrap(index, NB_CHARACTER_LAYERS);
        }

        /// <summary>
        /// One layer per interactive object, from index 0, wrapping like GetCharacterLayer.
        /// </summary>
        public static LAYER GetInteractiveLayer(int index)
        {
            return LAYER.INTERACTIVE_1 + Wrap(index, NB_INTERACTIVE_LAYERS);
        }

        static int Wrap(int index, int count)
        {
            int value = index % count;
            return value < 0 ? value + count : value;
        }
    }
}
