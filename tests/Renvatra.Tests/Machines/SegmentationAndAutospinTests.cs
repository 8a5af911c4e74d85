/*
 * Checks two slot components, each built with null dependencies. The progressive locker is driven
 * by segmentation events sent through DispatchDivingEvent, and its state is read both from
 * IsProgressiveUnlocked and from the order in which its two events fire. The autospin feature
 * reads the same five-value config in two ways, and the test compares how many values each way
 * returns.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.Segmentation;
using BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates;
using Renvatra.Tests.Jobs;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // Slot components SlotComponentsFeatureMatrix/SlotComponentsConfig bring in.
    public class SegmentationAndAutospinTests
    {
        // The segment's state comes as SegmentationTotalBetComponent dispatches it down the slot's components.
        [Fact]
        public void ProgressiveLocker_LockedBelowTheSegmentsTotalBet_OpenAtOrAboveAndWithNoSegment()
        {
            var locker = new SegmentationTotalBetProgressiveLockerComponent(null, null);
            // The locker's FeatureId is 17, so only events whose segment id is "17" affect it; the
            // "99" event below leaves it unlocked.
            locker.InitData(new Dictionary<string, object> { { "FeatureId", 17 } });
            var inited = new List<ProgressiveLockState>();
            var changed = new List<ProgressiveLockState>();
            locker.ProgressiveStateInited += inited.Add;
            locker.ProgressiveStateChanged += changed.Add;
            // Before any matching event has arrived, the progressive counts as unlocked.
            Assert.True(locker.IsProgressiveUnlocked);

            locker.DispatchDivingEvent(new SegmentationTotalBetChangedEvent("99", SegmentationTotalBetChangedState.BelowSegment));
            Assert.True(locker.IsProgressiveUnlocked);

            // The first matching event reports its state through ProgressiveStateInited. Every
            // later matching event reports through ProgressiveStateChanged.
            locker.DispatchDivingEvent(new SegmentationTotalBetChangedEvent("17", SegmentationTotalBetChangedState.BelowSegment));
            Assert.False(locker.IsProgressiveUnlocked);
            locker.DispatchDivingEvent(new SegmentationTotalBetChangedEvent("17", SegmentationTotalBetChangedState.EqualSegment));
            Assert.True(locker.IsProgressiveUnlocked);
            locker.DispatchDivingEvent(new SegmentationTotalBetChangedEvent("17", SegmentationTotalBetChangedState.BelowSegment));
            // EmptySegment unlocks the progressive, just as EqualSegment does.
            locker.DispatchDivingEvent(new SegmentationTotalBetChangedEvent("17", SegmentationTotalBetChangedState.EmptySegment));
            Assert.True(locker.IsProgressiveUnlocked);

            // Trace of the events: Below gives Locked (inited), Equal gives Unlocked, Below gives
            // Locked, Empty gives Unlocked. The last three all go to the changed list.
            Assert.Equal(new[] { ProgressiveLockState.Locked }, inited);
            Assert.Equal(new[] { ProgressiveLockState.Unlocked, ProgressiveLockState.Locked, ProgressiveLockState.Unlocked }, changed);
        }

        // The config's five values, "bonus" standing for spinning until a bonus; game 9001 has no mini game of the factory.
        [Fact]
        public void Autospins_ASlotWithAnExternalBonusKeepsUntilBonus()
        {
            var config = SmallRulesTests.Config("{\"autospins\":{\"values\":[\"10\",\"25\",\"50\",\"100\",\"bonus\"]}}");
            var factory = new MiniGameFactory(null);

            // Without WithParams(true), the "bonus" entry is dropped, which leaves only the four
            // numeric counts.
            var plain = new AutospinFeature(null, config, factory, null, null, null, null, null).GetAutospinValues(9001);
            // With WithParams(true), all five values are kept, and "bonus" is the last one, at
            // index 4.
            var external = new AutospinFeature(null, config, factory, null, null, null, null, null).WithParams(true).GetAutospinValues(9001);

            Assert.Equal(4, plain.Length);
            Assert.DoesNotContain(plain, v => v.SpinUntilBonus);
            Assert.Equal(5, external.Length);
            Assert.True(external[4].SpinUntilBonus);
        }
    }
}
