using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts as a fresh run of the game: an empty engine and its own data folder (GAME_DATA_PATH).
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Directory.Delete(DataPath, true);
        }
    }
}
