/*
 * Per-state Image data: the sprite and color applied when the effect's updateSprite or updateColor
 * flag is set. Odin shows each field only while its check method returns true.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    [System.Serializable]
    [HideLabel]
    public class UiButtonEffectDataImage: UiButtonEffectData
    {
        [ShowIf("CheckSprite")]        public Sprite    sprite;
        [ShowIf("CheckColor")]        public Color    color    = Color.white;

        private bool CheckSprite()
        {
            return CheckCondition("updateSprite");
        }

        private bool CheckColor ()
        {
            return CheckCondition("updateColor");
        }
    }}
