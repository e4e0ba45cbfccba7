using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in, the IoC root context and the core modules are process-wide, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    public static class Frames {
        /// <summary>Runs engine frames in real time (network answers arrive on other threads) until the condition holds.</summary>
        public static bool Until(Func<bool> condition, double seconds = 10) {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition()) {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                EngineHost.Tick(1f / 30f);
                Thread.Sleep(2);
            }
            return true;
        }
    }
}
