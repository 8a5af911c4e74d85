/*
 * Exercises the entity engine: entities carry named components, systems run on Engine.Update, and
 * filters track which entities hold given components. GetComponentIndex maps component names to
 * slot indexes, and the Engine's second constructor argument caps how many distinct names it
 * accepts. The tests use the ReelsEngine MovementSystem, a logging system, and direct filter
 * queries.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using Evtero.Ext;
using ReelsEngine.Components;
using ReelsEngine.Systems;
using Xunit;

namespace Renvatra.Tests.Evtero.Ext
{
    public class EntityEngineTests
    {
        private static readonly GameTime Frame = new GameTime(TimeSpan.FromMilliseconds(16), TimeSpan.Zero);

        /// <summary>
        /// Adds Velocity only when one is given, so the same helper makes entities both inside and
        /// outside the movement system's filter.
        /// </summary>
        private static Entity Symbol(Engine engine, Vector2D position, Vector2D? velocity)
        {
            var entity = new Entity(engine);
            entity.AddComponent(ComponentNames.Position, position);
            if (velocity.HasValue)
                entity.AddComponent(ComponentNames.Velocity, velocity.Value);
            entity.Register();
            return entity;
        }

        [Fact]
        public void ReelsMovementSystemMovesEachFrameOnlyTheEntitiesItsFilterMatches()
        {
            var engine = new Engine(null, 21);
            engine.Initialize();
            var movement = new MovementSystem(engine);
            movement.Register();
            var moving = Symbol(engine, new Vector2D(0, 10), new Vector2D(0, 5));
            var still = Symbol(engine, new Vector2D(0, 10), null);
            // Get<Vector2D> reads components by slot index, so the index is looked up once here.
            var position = engine.GetComponentIndex(ComponentNames.Position);

            engine.Update(Frame);
            engine.Update(Frame);

            // Two frames at velocity (0, 5) move the position from (0, 10) to (0, 20); the entity
            // without Velocity does not move.
            Assert.Equal(new Vector2D(0, 20), moving.Get<Vector2D>(position));
            Assert.Equal(new Vector2D(0, 10), still.Get<Vector2D>(position));

            moving.RemoveComponent(ComponentNames.Velocity); // leaves the filter: stops
            engine.Update(Frame);
            Assert.Equal(new Vector2D(0, 20), moving.Get<Vector2D>(position));
        }

        private class Recorder : AbstractSystem
        {
            private readonly string _name;
            private readonly List<string> _log;

            public Recorder(Engine engine, string name, List<string> log) : base(engine)
            {
                _name = name;
                _log = log;
            }

            public override void Update(GameTime time)
            {
                _log.Add(_name);
            }
        }

        [Fact]
        public void SystemsRunInUpdateOrderUntilUnregistered()
        {
            var engine = new Engine(null, 4);
            var log = new List<string>();
            var late = new Recorder(engine, "late", log) { UpdateOrder = 900 };
            var early = new Recorder(engine, "early", log) { UpdateOrder = 100 };
            late.Register();
            early.Register();

            // Late was registered first yet runs after early, because order follows UpdateOrder
            // (100 before 900), not registration.
            engine.Update(Frame);
            late.Unregister();
            engine.Update(Frame);

            Assert.Equal(new[] { "early", "late", "early" }, log);
        }

        [Fact]
        public void UnregisteredEntitiesLeaveEveryFilterAndComponentSlotsAreBounded()
        {
            var engine = new Engine(null, 2);
            var position = engine.GetComponentIndex(ComponentNames.Position);
            // The filter's entity list is taken before any entity exists, and it still reflects
            // later registrations and removals.
            var entities = engine.GetEntities(engine.GetFilterByIndex(position));
            var entity = Symbol(engine, Vector2D.Zero, null);

            Assert.Equal(new[] { entity }, entities.Array);
            Assert.Equal(new[] { entity }, engine.GetAllEntities().Array);
            entity.Unregister();
            Assert.Empty(entities.Array);

            Assert.False(((Entity)null).TrySetEntityIndex(position, 3)); // no stopped entity: skipped

            // With a cap of 2, Position took one slot and "second" takes the other, so a third
            // distinct name throws.
            engine.GetComponentIndex("second");
            Assert.Throws<InvalidOperationException>(() => engine.GetComponentIndex("third"));
        }
    }
}
