/*
 * Assigns a text label and a localized global action to one of eight numbered action slots on a
 * controller helper when the timeline step starts. Update reports completion on its first call,
 * and End does nothing.
 */
using UnityEngine;
using Mechanicus.UI;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Config;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepControllerHelperSetAction : Step
    {
        ControllerHelper controllerHelper;
        int indexAction;
        string text;
        I2LocalizationConfig.GLOBAL_ACTION action;

        public StepControllerHelperSetAction(ControllerHelper controllerHelper, int indexAction, string text, I2LocalizationConfig.GLOBAL_ACTION action)
        {
            this.controllerHelper = controllerHelper;
            this.indexAction = indexAction;
            this.action = action;
            this.text = text;
        }

        public override void Start()
        {
            // A missing controller helper turns the step into a no-op instead of a null-reference
            // failure. The timeline still advances because Update returns true.
            if(controllerHelper == null)
            {
                return;
            }

            // The index is 1-based: 1 calls SetAction1 and 8 calls SetAction8. A value of 0, a
            // negative value or anything above 8 falls to the default case and changes nothing.
            switch (indexAction)
            {
                case 1:
                    controllerHelper.SetAction1(text, action);
                    break;
                case 2:
                    controllerHelper.SetAction2(text, action);
                    break;
                case 3:
                    controllerHelper.SetAction3(text, action);
                    break;
                case 4:
                    controllerHelper.SetAction4(text, action);
                    break;
                case 5:
                    controllerHelper.SetAction5(text, action);
                    break;
                case 6:
                    controllerHelper.SetAction6(text, action);
                    break;
                case 7:
                    controllerHelper.SetAction7(text, action);
                    break;
                case 8:
                    controllerHelper.SetAction8(text, action);
                    break;
                default :
                    break;
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }
    }
}
