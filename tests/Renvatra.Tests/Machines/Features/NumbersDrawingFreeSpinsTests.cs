/*
 * Runs the numbers drawing commands over one list of triggers: one command collects the free spins
 * per position, the other tells whether the feature is present.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NumbersDrawing;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.NumbersDrawing;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    // The numbers drawing's free spins on the reels: each ICON free-spins trigger (its id the position on the reels)
    // with the sum of the free spins it won there; other triggers are not the feature's.
    public class NumbersDrawingFreeSpinsTests
    {
        private static NreFeaturesTrigger Trigger(string triggerType, int position, FeaturesType winType, params object[] values)
        {
            return new NreFeaturesTrigger { TriggerType = triggerType, TriggerId = position, WinType = winType, Values = values };
        }

        [Fact]
        public void Only_icon_free_spins_triggers_count_each_with_its_spins_summed_at_its_position()
        {
            // Only the first and last triggers are ICON FreeSpins; the LINE trigger and the ICON
            // Coins trigger are left out.
            var triggers = new[]
            {
                Trigger("ICON", 7, FeaturesType.FreeSpins, 3, 2),
                Trigger("LINE", 1, FeaturesType.FreeSpins, 10),
                Trigger("ICON", 4, FeaturesType.Coins, 500.0),
                Trigger("ICON", 12, FeaturesType.FreeSpins, 4)
            };

            var infos = new GetFreeSpinsPerPositionDtoCommand(triggers).GetCommandResult().FreeSpinsPerPositionInfos;

            Assert.Equal(2, infos.Length);
            Assert.Equal(7, infos[0].PositionOnReels);
            // Position 7 sums its values, 3 + 2 = 5. Position 12 has the single value 4, and the
            // triggers keep their order.
            Assert.Equal(5, infos[0].FreeSpinsAmount);
            Assert.Equal(12, infos[1].PositionOnReels);
            Assert.Equal(4, infos[1].FreeSpinsAmount);
            Assert.True(new NumbersDrawingFeatureDetectorCommand(triggers).GetCommandResult());
            // Without an ICON FreeSpins trigger the detector returns false, and a null list also
            // gives false rather than throwing.
            Assert.False(new NumbersDrawingFeatureDetectorCommand(new[] { triggers[1], triggers[2] }).GetCommandResult());
            Assert.False(new NumbersDrawingFeatureDetectorCommand(null).GetCommandResult());
        }
    }
}
