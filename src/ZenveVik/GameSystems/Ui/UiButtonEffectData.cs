/*
 * Base for per-state button effect data. SetButtonEffect stores the given effect object and
 * returns this same instance, so the call can be chained after construction.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace ZenveVik.GameSystems.Ui
{
    [System.Serializable]
    [HideLabel]
    public abstract class UiButtonEffectData
    {
        private object buttonEffect = null;

        public UiButtonEffectData SetButtonEffect(object buttonEffect)
        {
            this.buttonEffect = buttonEffect;
            return this;
        }
        
        protected bool CheckCondition(string fieldName)
        {
            return true;
        }
    }
}
