using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Shared.GameMode;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    // The CoinsGrab base game detector (cash slots): offline it asks no jackpot service about a cash link, and
    // fires on the spin whose answer finishes progressive 0 (outside a respin), not on a plain spin.
    public class CoinsGrabDetectorTests
    {
        static SpinResponseEx Spin(params NreFeaturesTrigger[] triggers)
        {
            var spin = new SpinResponseEx { FeatureStates = new NreFeatureState[0], FeaturesTrigger = triggers };
            spin.InitializateSpinResponse(null);
            return spin;
        }

        [Fact]
        public void Offline_it_fires_when_progressive_zero_just_finished_and_not_on_a_plain_spin()
        {
            var context = new CashSlotFeatureInitializeContext(null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                null, 57, new OfflineModeOptions(57, offline: true), null);
            var detector = new CoinsGrabBaseGameFeatureDetector();
            detector.Initialize(context);

            var finished = Spin(new NreFeaturesTrigger
            {
                TargetType = "PROGRESSIVE_FEATURE", TargetId = 0, WinType = FeaturesType.ProgressFinished
            });
            Assert.True(detector.Detect(new FeatureContext(finished, null, null, null)));
            Assert.False(detector.Detect(new FeatureContext(Spin(), finished, null, null)));
        }
    }
}
