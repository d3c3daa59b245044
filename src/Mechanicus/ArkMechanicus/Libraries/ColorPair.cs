using System;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.Libraries
{
    /// <summary>
    /// The two colours of a kind of skill or unit: the main one for icons and text, the secondary
    /// one for the backgrounds behind them.
    /// </summary>
    [Serializable]
    public class ColorPair
    {
        public Color mainColor = Color.white;
        public Color secondaryColor = Color.white;
    }
}
