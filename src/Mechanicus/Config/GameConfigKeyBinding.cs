/*
 * Maps each player action to a keyboard key and keeps that mapping in PlayerPrefs, one int per
 * action. Get reads a binding. The first time an action has no stored entry, Get writes and saves
 * its default from defaultBindings, so callers never see an unset key. SetKeyCode writes a
 * binding, SetToDefault rewrites every default, and HasKeyCode scans all actions through Get to
 * find whether a key is already in use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Config
{
    public static class GameConfigKeyBinding
    {
        /// <summary>
        /// Member names become part of the stored key. Renaming one leaves its old entry behind,
        /// and the action falls back to its default on the next Get.
        /// </summary>
        public enum GameAction
        {
            PanCameraUp,
            PanCameraDown,
            PanCameraLeft,
            PanCameraRight,
            RotateCameraLeft,
            RotateCameraRight,
            ActionAttackMelee,
            ActionAttackRange1,
            ActionAttackRange2,
            ActionServoSkull,
            ActionBackpack1,
            ActionBackpack2,
            ActionMechadentrite1,
            ActionMechadentrite2,
            ActionSkill1,
            ActionSkill2,
            ActionEventOption1,
            ActionEventOption2,
            ActionEventOption3,
            ActionDelayEndTurn,
            ActionNoosphere
        }
        
        /// <summary>
        /// Joined with the action's name to form the key, e.g. BINDING_PanCameraUp.
        /// </summary>
        private const string BINDING_PREFIX = "BINDING_";
        /// <summary>
        /// Several defaults share a key: Alpha1 to Alpha3 serve both attacks and event options,
        /// so HasKeyCode reports these as taken from the start.
        /// </summary>
        private static readonly Dictionary<GameAction, KeyCode> defaultBindings = new Dictionary<GameAction, KeyCode>
        {
            { GameAction.PanCameraUp, KeyCode.W },
            { GameAction.PanCameraLeft, KeyCode.A },
            { GameAction.PanCameraDown, KeyCode.S },
            { GameAction.PanCameraRight, KeyCode.D },

            { GameAction.RotateCameraLeft, KeyCode.Q },
            { GameAction.RotateCameraRight, KeyCode.E },

            { GameAction.ActionAttackMelee, KeyCode.Alpha1 },
            { GameAction.ActionAttackRange1, KeyCode.Alpha2 },
            { GameAction.ActionAttackRange2, KeyCode.Alpha3 },
            { GameAction.ActionServoSkull, KeyCode.Alpha4 },
            { GameAction.ActionBackpack1, KeyCode.Alpha5 },
            { GameAction.ActionBackpack2, KeyCode.Alpha6 },
            { GameAction.ActionMechadentrite1, KeyCode.Alpha7 },
            { GameAction.ActionMechadentrite2, KeyCode.Alpha8 },
            { GameAction.ActionSkill1, KeyCode.Alpha9 },
            { GameAction.ActionSkill2, KeyCode.Alpha0 },
            { GameAction.ActionEventOption1, KeyCode.Alpha1 },
            { GameAction.ActionEventOption2, KeyCode.Alpha2 },
            { GameAction.ActionEventOption3, KeyCode.Alpha3 },
            { GameAction.ActionDelayEndTurn, KeyCode.Backspace },
            { GameAction.ActionNoosphere, KeyCode.Space },
        };
        
        public static KeyCode Get(GameAction gameAction)
        {
            if (!PlayerPrefs.HasKey(BINDING_PREFIX + gameAction))
            {
                // Every GameAction member has an entry in defaultBindings, so this lookup throws
                // only for a value cast from an int outside the enum.
                SetKeyCode(gameAction, defaultBindings[gameAction]);
            }

            return (KeyCode) PlayerPrefs.GetInt(BINDING_PREFIX + gameAction);
        }

        /// <summary>
        /// The KeyCode is stored as its int value. Pass save as false to batch several writes, then
        /// call PlayerPrefs.Save once afterwards.
        /// </summary>
        public static void SetKeyCode(GameAction gameAction, KeyCode keyCode, bool save = true)
        {
            PlayerPrefs.SetInt(BINDING_PREFIX + gameAction, (int) keyCode);
            if (save) PlayerPrefs.Save();
        }

        public static void SetToDefault()
        {
            // Overwrites every action with its default, including actions the player rebound.
            foreach (var keyBinding in defaultBindings)
            {
                SetKeyCode(keyBinding.Key, keyBinding.Value);
            }

            PlayerPrefs.Save();
        }

        public static bool HasKeyCode(KeyCode keyCode)
        {
            // Because Get fills in missing defaults, this scan also stores and saves the default
            // of every action not yet bound. The action being rebound is part of the scan, so a
            // key already held by that same action also counts as taken.
            foreach (GameAction gameAction in GameAction.GetValues(typeof(GameAction)))
            {
                KeyCode other = Get(gameAction);
                if (other == keyCode)
                    return true;
            }

            return false;
        }
    }
    
}
