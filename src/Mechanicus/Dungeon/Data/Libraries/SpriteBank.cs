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

        public int Count
        {
            get { return sprites != null ? sprites.Count : 0; }
        }

        /// <summary>
        /// The sprite at the index, counted round the bank, so any index gives one; null for an
        /// empty bank.
        /// </summary>
        public Sprite Get(int index)
        {
            if (Count == 0)
            {
                return null;
            }
            int wrapped = index % Count;
            if (wrapped < 0)
            {
                wrapped += Count;
            }
            return sprites[wrapped];
        }

        /// <summary>
        /// A sprite picked at random; null for an empty bank.
        /// </summary>
        public Sprite GetRandom()
        {
            return Count == 0 ? null : sprites[Random.Range(0, Count)];
        }

        /// <summary>
        /// Position of the sprite in the bank, or -1.
        /// </summary>
        public int IndexOf(Sprite sprite)
        {
            return sprites != null ? sprites.IndexOf(sprite) : -1;
        }
    }
}
