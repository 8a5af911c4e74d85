/*
 * Runs one reel through the engine's acceleration, braking and placement systems on manual frames,
 * then checks which drawables it rests on. The systems share the engine's entities, the icon
 * enumerator and the entity cache. The test first places one entity per visible line and maps each
 * line to that entity's enumeration index. Only then does it start the reel, and it sets the win
 * tapes before it issues the stop. The frame loops are capped, so a reel that never reports an
 * event fails its assert instead of spinning forever.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.Systems;
using Xunit;

namespace Renvatra.Tests.Reels
{
    // The reel engine's systems joined as ReelEngine joins them (its rendering and animation aside):
    // a reel accelerates, spins, brakes on a stop command and comes to rest showing the stops asked for.
    public class ReelSpinTests
    {
        /// <summary>
        /// One reel of three 100-unit lines in a 100x300 slot. Both easings are linear, s + d * t.
        /// </summary>
        private sealed class Config : IReelsConfig
        {
            public Vector2D SlotSize { get { return new Vector2D(100, 300); } }
            public Vector2D SymbolSize { get { return new Vector2D(100, 100); } }
            public Vector2D Offset { get { return Vector2D.Zero; } }
            public float FPS { get { return 60; } }
            public int ReelCount { get { return 1; } }
            public int LineCount { get { return 3; } }
            public Func<float, float, float, float> GetStartEasing(int reelIndex) { return (t, s, d) => s + d * t; }
            public Func<float, float, float, float> GetStopEasing(int reelIndex) { return (t, s, d) => s + d * t; }
        }

        [Fact]
        public void ReelAcceleratesSpinsAndStopsOnTheStopsAskedFor()
        {
            var config = new Config();
            var internalConfig = new InternalReelsConfig(config);
            // Each system is built over this engine, so they all share its entities and component
            // indices.
            var engine = new Engine(null, 21);
            engine.Initialize();
            var enumerator = new DefaultIconEnumerator(1, config.LineCount);
            enumerator.SetSpinedReels(new List<List<int>> { new List<int> { 1 }, new List<int> { 2 }, new List<int> { 3 } });
            var cache = new DefaultEntityCache(1);

            // The UpdateOrder values set the systems' relative order within a frame: accelerating
            // at 200 and entity cache mapping at 1000.
            var accelerating = new AcceleratingSystem(engine, internalConfig) { UpdateOrder = 200 };
            var brakingCalculation = new BrakingCalculationSystem(engine, internalConfig, enumerator) { UpdateOrder = 300 };
            var braking = new BrakingSystem(engine) { UpdateOrder = 400 };
            var afterBraking = new AfterBrakingSystem(engine, internalConfig, enumerator, cache) { UpdateOrder = 500 };
            var systems = new AbstractSystem[]
            {
                accelerating, brakingCalculation, braking, afterBraking,
                new MovementSystem(engine) { UpdateOrder = 600 },
                new PortalSystem(engine, internalConfig) { UpdateOrder = 700 },
                new SymbolPlacementSystem(engine, enumerator, internalConfig) { UpdateOrder = 800 },
                new EntityCacheMappingSystem(engine, cache) { UpdateOrder = 1000 },
            };
            foreach (var system in systems)
                system.Register();

            for (var j = internalConfig.LineCount - 1; j >= 0; --j)
            {
                var line = config.LineCount - j - 1;
                var entity = new Entity(engine);
                entity.AddComponent(ComponentNames.Position, new Vector2D(0, line * 100));
                entity.AddComponent(ComponentNames.EnumerationIndex, (uint)j);
                entity.AddComponent(ComponentNames.ReelIndex, 0);
                entity.AddComponent(ComponentNames.LineIndex, line);
                entity.AddComponent(ComponentNames.DrawableIndex, 0);
                entity.AddComponent(ComponentNames.Visible, true);
                entity.Register();
                // The cache is indexed by reel and line, and later reads of each line's drawable
                // go through it.
                cache[0, line] = entity;
            }
            for (var line = 0; line < config.LineCount; line++)
                enumerator.SetMappedWinIndex(0, line, cache[0, line].Get<uint>(engine.GetComponentIndex(ComponentNames.EnumerationIndex)));

            var accelerated = false;
            var stopped = false;
            accelerating.ReelAccelerated += reel => accelerated = true;
            afterBraking.ReelStoped += reel => stopped = true;
            // Every frame advances 16 ms, close to the config's 60 FPS.
            var time = new GameTime(TimeSpan.FromMilliseconds(16), TimeSpan.Zero);

            accelerating.StartReel(0, new Vector2D(0, 20), 10);
            for (var frame = 0; frame < 100 && !accelerated; frame++)
                engine.Update(time);
            Assert.True(accelerated);
            // Thirty more frames of spinning before the stop, so braking starts from full speed.
            for (var frame = 0; frame < 30; frame++)
                engine.Update(time);

            // The tapes must be set before StopReel, because the braking systems read the
            // enumerator while the reel slows.
            enumerator.SetWinTapes(0, new[] { 7, 8, 9 });
            braking.StopReel(0);
            for (var frame = 0; frame < 1000 && !stopped; frame++)
                engine.Update(time);

            Assert.True(stopped);
            var drawable = engine.GetComponentIndex(ComponentNames.DrawableIndex);
            Assert.Equal(new[] { 7, 8, 9 }, new[] { cache[0, 0].Get<int>(drawable), cache[0, 1].Get<int>(drawable), cache[0, 2].Get<int>(drawable) });
        }
    }
}
