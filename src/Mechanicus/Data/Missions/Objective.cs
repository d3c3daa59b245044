using System;
using Mechanicus.Saves;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Base of the mission and battle objectives. An objective is found again after a load by its
    /// guid, which it keeps for good once it is first read.
    /// </summary>
    [Serializable]
    public abstract class Objective : UniqueObject
    {
        public enum STATE
        {
            IN_PROGRESS,
            SUCCESS,
            FAILED
        }

        /// <summary>
        /// Localization term of the objective title.
        /// </summary>
        [I2LocTermsPopup]
        public string objectiveName;

        /// <summary>
        /// The title in the current language.
        /// </summary>
        public virtual string GetName()
        {
            if (string.IsNullOrEmpty(this.objectiveName))
            {
                return string.Empty;
            }
            return I2LocalizationManager.TranslateAndFormat(this.objectiveName);
        }
    }
}
