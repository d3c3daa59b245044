/*
 * Supplies the I2 Localization library with global parameters that localized texts can embed. In
 * Start it builds a static table that maps parameter names either to fixed strings (colours as
 * hex, small numbers) or to objects for controller actions, then registers itself as a parameter
 * manager and relocalizes everything. I2 then calls GetParameterValue to resolve names from that
 * table. Other code can call GetGlobalActionTranslation to resolve an action's value by enum
 * instead of by name.
 */
using System.Collections.Generic;
using I2.Loc;
using JetBrains.Annotations;
using Mechanicus.Data.Constants;
using UnityEngine;

namespace Mechanicus.Config.I2Localization
{
    public class I2LocalizationConfig : MonoBehaviour, ILocalizationParamsManager
    {
        /// <summary>
        /// Every member except NONE has a table entry keyed by its own name. That works because
        /// enum ToString gives the member name, so GLOBAL_ACTION.G_CANCEL.ToString() is "G_CANCEL".
        /// </summary>
        public enum GLOBAL_ACTION
        {
            NONE,
            G_LEFT_STICK,
            G_LEFT_STICK_BUTTON,
            G_RIGHT_STICK,
            G_RIGHT_STICK_BUTTON,
            G_ACTION_BOTTOM_ROW_1,
            G_ACTION_BOTTOM_ROW_2,
            G_ACTION_TOP_ROW_1,
            G_ACTION_TOP_ROW_2,
            G_LEFT_SHOULDER_1,
            G_LEFT_SHOULDER_2,
            G_RIGHT_SHOULDER_1,
            G_RIGHT_SHOULDER_2,
            G_CENTER_1,
            G_CENTER_2,
            G_HOME,
            G_SUBMIT,
            G_CANCEL,
            G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1,
            G_DPAD_UP,
            G_DPAD_DOWN,
            G_DPAD_LEFT,
            G_DPAD_RIGHT
        }

        /// <summary>
        /// Static, so all instances and the static GetGlobalActionTranslation share one table. It
        /// stays null until some instance's Start runs, and each later Start replaces it with a new
        /// one.
        /// </summary>
        private static Dictionary<string, I2LocGlobalParam> _globalParams;

        public void
            Start()
        {
            // Colour entries are stored as ColorUtility.ToHtmlStringRGBA output, which is eight
            // hex digits with no '#'; Color.white gives "FFFFFFFF". The three G_SKIP and G_HOLD
            // entries have no enum member, so only name lookups through I2 reach them.
            _globalParams = new Dictionary<string, I2LocGlobalParam>
            {
                {
                    "G_COLOR_PHYSICAL",
                    new I2LocGlobalParamFixedValue(
                        ColorUtility.ToHtmlStringRGBA(ColorConstant.armorPhysical))
                },
                {
                    "G_COLOR_ENERGETIC",
                    new I2LocGlobalParamFixedValue(
                        ColorUtility.ToHtmlStringRGBA(ColorConstant.armorEnergeticText))
                },
                {
                    "G_COLOR_HEALTH",
                    new I2LocGlobalParamFixedValue(
                        ColorUtility.ToHtmlStringRGBA(ColorConstant.health))
                },
                {
                    "G_COLOR_COGNITION",
                    new I2LocGlobalParamFixedValue(
                        ColorUtility.ToHtmlStringRGBA(ColorConstant.cognitionUIColor))
                },
                {
                    "G_COLOR_WHITE",
                    new I2LocGlobalParamFixedValue(
                        ColorUtility.ToHtmlStringRGBA(Color.white))
                },
                {
                    "G_COLOR_GREEN",
                    new I2LocGlobalParamFixedValue(
                        ColorUtility.ToHtmlStringRGBA(ColorConstant.freeActionUse))
                },
                {
                    "G_DEFENSIVE_MATRIX_DODGE",
                    new I2LocGlobalParamFixedValue(
                        100.ToString())
                },
                {
                    "G_MIN_CANTICLE_NEEDED",
                    new I2LocGlobalParamFixedValue(
                        1.ToString())
                },
                {
                    GLOBAL_ACTION.G_LEFT_STICK.ToString(),
                    new I2LocGlobalParamActionLeftStick()
                },
                {
                    GLOBAL_ACTION.G_LEFT_STICK_BUTTON.ToString(),
                    new I2LocGlobalParamActionLeftStickButton()
                },
                {
                    GLOBAL_ACTION.G_RIGHT_STICK.ToString(),
                    new I2LocGlobalParamActionRightStick()
                },
                {
                    GLOBAL_ACTION.G_RIGHT_STICK_BUTTON.ToString(),
                    new I2LocGlobalParamActionRightStickButton()
                },
                {
                    GLOBAL_ACTION.G_ACTION_BOTTOM_ROW_1.ToString(),
                    new I2LocGlobalParamActionBottomRow1()
                },
                {
                    GLOBAL_ACTION.G_ACTION_BOTTOM_ROW_2.ToString(),
                    new I2LocGlobalParamActionBottomRow2()
                },
                {
                    GLOBAL_ACTION.G_ACTION_TOP_ROW_1.ToString(),
                    new I2LocGlobalParamActionTopRow1()
                },
                {
                    GLOBAL_ACTION.G_ACTION_TOP_ROW_2.ToString(),
                    new I2LocGlobalParamActionTopRow2()
                },
                {
                    GLOBAL_ACTION.G_LEFT_SHOULDER_1.ToString(),
                    new I2LocGlobalParamActionLeftShoulder1()
                },
                {
                    GLOBAL_ACTION.G_LEFT_SHOULDER_2.ToString(),
                    new I2LocGlobalParamActionLeftShoulder2()
                },
                {
                    GLOBAL_ACTION.G_RIGHT_SHOULDER_1.ToString(),
                    new I2LocGlobalParamActionRightShoulder1()
                },
                {
                    GLOBAL_ACTION.G_RIGHT_SHOULDER_2.ToString(),
                    new I2LocGlobalParamActionRightShoulder2()
                },
                {
                    GLOBAL_ACTION.G_CENTER_1.ToString(),
                    new I2LocGlobalParamActionCenter1()
                },
                {
                    GLOBAL_ACTION.G_CENTER_2.ToString(),
                    new I2LocGlobalParamActionCenter2()
                },
                {
                    GLOBAL_ACTION.G_HOME.ToString(),
                    new I2LocGlobalParamActionHome()
                },
                {
                    GLOBAL_ACTION.G_SUBMIT.ToString(),
                    new I2LocGlobalParamActionSubmit()
                },
                {
                    GLOBAL_ACTION.G_CANCEL.ToString(),
                    new I2LocGlobalParamActionCancel()
                },
                {
                    GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1.ToString(),
                    new I2LocGlobalParamActionLeftAndRightShoulder1()
                },
                {
                    GLOBAL_ACTION.G_DPAD_UP.ToString(),
                    new I2LocGlobalParamActionDPadUp()
                },
                {
                    GLOBAL_ACTION.G_DPAD_DOWN.ToString(),
                    new I2LocGlobalParamActionDPadDown()
                },
                {
                    GLOBAL_ACTION.G_DPAD_LEFT.ToString(),
                    new I2LocGlobalParamActionDPadLeft()
                },
                {
                    GLOBAL_ACTION.G_DPAD_RIGHT.ToString(),
                    new I2LocGlobalParamActionDPadRight()
                },
                {
                    "G_SKIP_SEQUENCE",
                    new I2LocGlobalParamActionSkipSequence()
                },
                {
                    "G_SKIP_INTRODUCTION",
                    new I2LocGlobalParamActionSkipIntroduction()
                },
                {
                    "G_HOLD_SKIP_INTRODUCTION",
                    new I2LocGlobalParamActionHoldSkipIntroduction()
                }
            };

            // Registration comes after the table is built, because GetParameterValue reads
            // _globalParams with no null check.
            LocalizationManager.ParamManagers.Add(this);
            // The true argument forces every localized text to refresh, so texts that were
            // localized before this manager existed pick up the new parameters.
            LocalizationManager.LocalizeAll(true);
        }

        /// <summary>
        /// Before any Start has run, it returns the enum name, such as "G_CANCEL". After that, it
        /// returns the entry's GetValue() result, or string.Empty for a member with no entry, which
        /// among the enum values is only NONE.
        /// </summary>
        [CanBeNull]
        public static string GetGlobalActionTranslation(GLOBAL_ACTION globalAction)
        {
            if (_globalParams == null)
            {
                return globalAction.ToString();
            }

            return _globalParams.TryGetValue(globalAction.ToString(), out I2LocGlobalParam globalParam)
                ? globalParam.GetValue()
                : string.Empty;
        }

        // <summary>
        // ILocalizationParamsManager API
        // </summary>
        string ILocalizationParamsManager.GetParameterValue(string param)
        {
            // Returns null for any name not in the table, including enum names that lack an entry,
            // such as "NONE".
            if (!_globalParams.TryGetValue(param, out I2LocGlobalParam globalParam))
            {
                return null;
            }

            return globalParam.GetValue();
        }
    }
}
