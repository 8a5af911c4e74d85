/*
 * Checks that systems registered on an Engine update in UpdateOrder each frame, whatever order
 * they were registered in. It also checks that a system can be slotted in right after another by
 * reading that system's order from SystemCollection.Updateable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Entities;
using Xunit;

namespace Renvatra.Tests.Evtero.Entities
{
    public class SystemCollectionTests
    {
        /// <summary>
        /// Only appends its name to a shared log on Update, so the log records the order in which
        /// systems ran.
        /// </summary>
        private class Step : AbstractSystem
        {
            private readonly string _name;
            private readonly List<string> _log;

            public Step(Engine engine, string name, int order, List<string> log) : base(engine)
            {
                _name = name;
                _log = log;
                UpdateOrder = order;
            }

            public override void Update(GameTime time)
            {
                _log.Add(_name);
            }
        }

        [Fact]
        public void SystemPlacedAfterOneFoundInUpdateableRunsRightAfterItEachFrame()
        {
            // UpdateIconInfoComponent's rule: its system updates right after BrakingCalculationSystem.
            var engine = new Engine(null, 4);
            var log = new List<string>();
            new Step(engine, "late", 10, log).Register();
            new Step(engine, "braking", 5, log).Register();
            new Step(engine, "early", 1, log).Register();

            var icons = new Step(engine, "icons", 0, log);
            // Finds the system with order 5 and uses 5 + 1 = 6, which places icons between braking
            // (5) and late (10).
            icons.UpdateOrder = engine.SystemCollection.Updateable.First(s => s.UpdateOrder == 5).UpdateOrder + 1;
            icons.Register();
            engine.Update(new GameTime(TimeSpan.FromMilliseconds(16), TimeSpan.Zero));

            Assert.Equal(new[] { "early", "braking", "icons", "late" }, log);
        }
    }
}
