/*
 * Builds JackpotWinAnticipationDataBuilder with grand id 0 and minor id 3, feeds it one spin, and
 * reads the anticipation animations and the finished flag from the dto.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    // Jackpot win anticipation (cash slots): a delayed jackpot trigger shows that jackpot's anticipation on its
    // icon and hides the next smaller jackpot's (up to the minor one); the grand jackpot stands on the first icon.
    public class JackpotWinAnticipationTests
    {
        [Fact]
        public void A_delayed_grand_jackpot_shows_on_the_first_icon_and_hides_the_next_smaller_one()
        {
            // Jackpot ids run from 0 for grand to 3 for minor, so the next smaller jackpot after
            // grand is 1.
            const int grand = 0, minor = 3;
            var builder = new JackpotWinAnticipationDataBuilder(3, minor, grand, FeaturesType.ProgressStep, null);
            var first = new ReelLinePositionIconInfo(0, 0, 0, 7);
            // The ProgressStep trigger carries the jackpot id as its value. There are two icons,
            // so the test can tell which one is used.
            var spin = new SpinResponseEx
            {
                FeatureStates = new NreFeatureState[0],
                Icons = new[] { first, new ReelLinePositionIconInfo(1, 0, 1, 8) },
                FeaturesTrigger = new[]
                {
                    new NreFeaturesTrigger { TriggerId = 4, WinType = FeaturesType.ProgressStep, Values = new object[] { grand } }
                }
            };
            spin.InitializateSpinResponse(null);

            var dto = (JackpotWinAnticipationDto)builder.CalculateModelDto(new FeatureContext(spin, null, null, null));

            Assert.False(dto.IsCoinsGrabFeatureFinished);
            // The smaller jackpot's Hide comes before the won jackpot's Show.
            Assert.Equal(new[] { (1, JackpotAnimationState.Hide), (grand, JackpotAnimationState.Show) },
                dto.AnticipationAnimations.Select(a => (a.JackpotId, a.AnimationState)).ToArray());
            // The same instance is expected, not an equal copy: the grand jackpot's animation is
            // placed at the first icon.
            Assert.Same(first, dto.AnticipationAnimations[1].AnimationPosition);
        }

        [Fact]
        public void A_finished_respin_removes_the_won_personal_jackpot_with_no_prefix_config()
        {
            var builder = new JackpotWinAnticipationDataBuilder(3, 3, 0, FeaturesType.ProgressStep, null);
            // A FeatureModeTrigger together with PROGRESSIVE_WON is expected to mark the respin
            // finished. The won jackpot type is the plain string "2".
            var spin = new SpinResponseEx
            {
                FeatureStates = new NreFeatureState[0],
                Icons = new ReelLinePositionIconInfo[0],
                FeaturesTrigger = new[]
                {
                    new NreFeaturesTrigger { WinType = FeaturesType.FeatureModeTrigger },
                    new NreFeaturesTrigger { WinType = FeaturesType.PROGRESSIVE_WON, Values = new object[] { new NrePersonalJackpotWon { jackpotType = "2" } } }
                }
            };
            spin.InitializateSpinResponse(null);

            var dto = (JackpotWinAnticipationDto)builder.CalculateModelDto(new FeatureContext(spin, null, null, null));

            Assert.True(dto.IsCoinsGrabFeatureFinished);
            // The plain "2" maps straight to jackpot id 2, which is removed rather than hidden.
            Assert.Equal(new[] { (2, JackpotAnimationState.Remove) },
                dto.AnticipationAnimations.Select(a => (a.JackpotId, a.AnimationState)).ToArray());
        }
    }
}
