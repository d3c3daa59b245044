/*
 * Checks that a key binding starts at its default, survives a simulated restart once rebound, and
 * returns to the default on reset.
 */
using Mechanicus.Config;
using UnityEngine;
using Xunit;
using static Mechanicus.Config.GameConfigKeyBinding;

namespace Game.Tests
{
    public class ConfigTests : EngineTest
    {
        [Fact]
        public void KeyBindingsReadDefaultsSurviveARestartAndResetToDefault()
        {
            Assert.Equal(KeyCode.W, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.False(GameConfigKeyBinding.HasKeyCode(KeyCode.F5));

            GameConfigKeyBinding.SetKeyCode(GameAction.PanCameraUp, KeyCode.F5);
            // Resetting the loop stands in for a restart, so the new binding has to come back from
            // stored settings.
            EngineLoop.Reset();

            Assert.Equal(KeyCode.F5, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.True(GameConfigKeyBinding.HasKeyCode(KeyCode.F5));
            // Rebinding replaces the old key, so W no longer counts as bound.
            Assert.False(GameConfigKeyBinding.HasKeyCode(KeyCode.W));

            GameConfigKeyBinding.SetToDefault();

            Assert.Equal(KeyCode.W, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.False(GameConfigKeyBinding.HasKeyCode(KeyCode.F5));
        }
    }
}
