/*
 * Per-state text color, applied by the TextMeshPro effect when its updateColor flag is set. Odin
 * shows it only while CheckColor returns true.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    [System.Serializable]
    [HideLabel]
    public class UiButtonEffectDataTextMeshProUi: UiButtonEffectData
    {
        [ShowIf("CheckColor")]        public Color    color    = Color.white;

        private bool CheckColor ()
        {
            return CheckCondition("updateColor");
        }
    }}
