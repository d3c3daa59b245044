/*
 * Empty base for the data that button event handlers receive when triggered.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace ZenveVik.GameSystems.Ui
{
    [System.Serializable]
    [HideLabel]
    public abstract class UiButtonEventData
    {
        
    }
}
