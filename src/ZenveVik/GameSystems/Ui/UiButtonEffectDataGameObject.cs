/*
 * Per-state data for a GameObject effect: active is the value passed to SetActive when the
 * effect's updateActive flag is on.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    [System.Serializable]
    [HideLabel]
    public class UiButtonEffectDataGameObject : UiButtonEffectData
    {
        [ShowIf("CheckActive")]         public bool active = true;

        private bool CheckActive()
        {
            return CheckCondition("updateActive");
        }
    }
}
