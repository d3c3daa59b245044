/*
 * Config asset holding pools of dungeon events and glyphs, each list filled in the editor from an
 * asset folder, and handing out random picks from them. Start, fight and lord-fight picks draw
 * from the whole pool. Glyph events and glyphs are first filtered by percentAvailable against a
 * threshold the caller supplies.
 */
using System.Collections.Generic;
using ZenveVik.Utils;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
    public class DungeonEventConfig : SerializedScriptableObject
    {
        [SerializeField]
        private DungeonEvent openedDoorEvent;

        [AssetList(Path = "/Data/Events/Start", AutoPopulate = true), SerializeField]
        private List<DungeonEvent> startEvents = new List<DungeonEvent>();

        [AssetList(Path = "/Data/Events/Generic/Fight", AutoPopulate = true), SerializeField]
        private List<DungeonEvent> fightEvents = new List<DungeonEvent>();

        [AssetList(Path = "/Data/Events/Generic/Lord", AutoPopulate = true), SerializeField]
        private List<DungeonEvent> lordFightEvents = new List<DungeonEvent>();

        [AssetList(Path = "/Data/Events/Generic/Glyphs/Events", AutoPopulate = true), SerializeField]
        private List<DungeonEvent> glyphEvents = new List<DungeonEvent>();

        [AssetList(Path = "/Data/Events/Generic/Glyphs/Options", AutoPopulate = true), SerializeField]
        private List<Glyph> glyphs = new List<Glyph>();

        public DungeonEvent GetRandomStartEvent()
        {
            return startEvents.GetRandom();
        }

        public DungeonEvent GetRandomFightEvent()
        {
            return fightEvents.GetRandom();
        }

        public DungeonEvent GetRandomLordFightEvent()
        {
            return lordFightEvents.GetRandom();
        }

        /// <summary>
        /// Keeps only events whose percentAvailable is at or below percentMin, then picks one of
        /// those; the filtered list is rebuilt on each call.
        /// </summary>
        public DungeonEvent GetRandomGlyphEvent(float percentMin)
        {
            List<DungeonEvent> events = new List<DungeonEvent>();
            foreach (var e in glyphEvents)
            {
                if (e.percentAvailable <= percentMin)
                {
                    events.Add(e);
                }
            }

            return events.GetRandom();
        }

        /// <summary>
        /// Draws up to max distinct glyphs from those passing the same threshold filter. Each pick
        /// is removed from the working list, so no glyph repeats. A null pick adds nothing, so the
        /// result may hold fewer than max glyphs.
        /// </summary>
        public List<Glyph> GetRandomGlyphs(int max, float percentMin)
        {
            List<Glyph> options = new List<Glyph>();
            foreach (var option in glyphs)
            {
                if (option.percentAvailable <= percentMin)
                {
                    options.Add(option);
                }
            }

            var result = new List<Glyph>();
            for (int i = 0; i < max; i++)
            {
                var option = options.GetRandom();
                if (option != null)
                {
                    result.Add(option);
                    options.Remove(option);
                }
            }

            return result;
        }

        public DungeonEvent GetOpenedDoorEvent()
        {
            return openedDoorEvent;
        }
    }
}
