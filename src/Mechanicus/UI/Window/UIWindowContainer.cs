/*
 * Empty MonoBehaviour; the window manager starts all its coroutines on it.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
    public class UIWindowContainer : MonoBehaviour
    {
    }
}
