/*
 * Turns a spin response into a dashboard value: the total bet recorded in the response's wins for
 * one configured id, divided by the spin's total bet for that same id, wrapped as a
 * DoubleEventData.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress.Implement.Builders
{
    public class AverageBetDataBuilder : IBuilder<DoubleEventData>
    {
        private readonly int _featureAverageBetId;

        public AverageBetDataBuilder(int featureAverageBetId)
        {
            _featureAverageBetId = featureAverageBetId;
        }

        public DoubleEventData Build(SpinResponseEx response)
        {
            var spinTotalBet = response.Spin.GetTotalBetSpinAmount(_featureAverageBetId);
            var winsTotalBet = response.AllWins.GetTotalBetAmount(_featureAverageBetId);

            // A zero spin total yields 0.0 rather than dividing by zero. The cast forces
            // floating-point division: with 50 from the wins and 200 from the spin, the result is
            // 0.25, not 0.
            return new DoubleEventData(spinTotalBet != 0 ? winsTotalBet / (double)spinTotalBet : 0.0);
        }
    }
}
