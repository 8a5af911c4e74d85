/*
 * Drives a machine activity listener through an in-memory event bus and checks its idle flag and
 * its BecomeIdle count after each published slot or spin event. The order matters: SlotReady makes
 * it idle, StartSpin clears it, an activity update with free spins keeps it busy, one without free
 * spins restores idle, and SlotDisposed clears it again.
 */
using BRITEVEX.EventBusExtensions.Slots;
using BRITEVEX.Shared.Machines.Dto;
using BRITEVEX.Viper.Extensions.MachineActivityListener.Interactor;
using EventBus;
using EventBus.Extensions;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class MachineActivityListenerTests
    {
        /// <summary>
        /// Builds an activity context where only the first flag varies and the other five stay
        /// false, so free spins alone decide whether the machine still counts as active.
        /// </summary>
        private static SlotActivityContext Activity(bool freespins) => new SlotActivityContext(freespins, false, false, false, false, false);

        [Fact]
        public void The_machine_is_idle_once_ready_and_again_only_when_a_spin_ends_with_no_slot_activity()
        {
            var bus = new EventBusService(null);
            IMachineActivityListenerInteractor listener = new MachineActivityListenerInteractor(bus, null);
            var becameIdle = 0;
            listener.BecomeIdle += () => becameIdle++;
            Assert.False(listener.IsIdle);

            bus.Publish("SM.Machines:SlotActivities", "SlotReady", 42);
            Assert.True(listener.IsIdle);

            bus.Publish("SM.Machines:MachinesActivity", "StartSpin", new SlotSpinDto { SlotNumber = 42 });
            Assert.False(listener.IsIdle);

            bus.Publish("SM.Machines:SlotActivities", "SlotActivitiesUpdated", Activity(freespins: true));
            Assert.False(listener.IsIdle);
            // The count is still one from SlotReady, because an update that leaves the machine
            // busy raises no BecomeIdle.
            Assert.Equal(1, becameIdle);

            bus.Publish("SM.Machines:SlotActivities", "SlotActivitiesUpdated", Activity(freespins: false));
            Assert.True(listener.IsIdle);
            Assert.Equal(2, becameIdle);

            bus.PublishSimple("SM.Machines:SlotActivities", "SlotDisposed");
            Assert.False(listener.IsIdle);
            listener.Dispose();
        }
    }
}
