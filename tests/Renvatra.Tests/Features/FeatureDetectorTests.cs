using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using ReelsEngine.BaseGame.ReelNetAPI;
using Xunit;

namespace Renvatra.Tests.Features
{
    // The free spins feature detector, on the feature context a spin answer makes: it fires while free
    // spins are given and on the spin that spends the last one, and not on a plain spin.
    public class FeatureDetectorTests
    {
        static SpinResponseEx Spin(int left, int total) =>
            new SpinResponseEx { FreeSpins = new FreeSpin { Count = left }, TotalFreeSpins = total };

        static bool Detects(SpinResponseEx current, SpinResponseEx previous) =>
            new IsFreeSpinsFeatureDetector().Detect(new FeatureContext(current, previous, null, null));

        [Fact]
        public void Free_spins_fire_while_given_and_on_the_last_one_spent_but_not_on_a_plain_spin()
        {
            Assert.True(Detects(Spin(left: 9, total: 10), Spin(0, 0)));
            Assert.True(Detects(Spin(left: 0, total: 0), Spin(left: 1, total: 10)));
            Assert.False(Detects(Spin(0, 0), Spin(0, 0)));
        }
    }
}
