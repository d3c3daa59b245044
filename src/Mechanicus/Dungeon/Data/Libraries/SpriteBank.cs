using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    /// <summary>
    /// A numbered set of sprites, such as the glyphs drawn on the event choices.
    /// </summary>
    [CreateAssetMenu(menuName = "Config/SpriteBank")]
    public class SpriteBank : ScriptableObject
    {
        public List<Sprite> sprites = new List<Sprite>();
    }
}
