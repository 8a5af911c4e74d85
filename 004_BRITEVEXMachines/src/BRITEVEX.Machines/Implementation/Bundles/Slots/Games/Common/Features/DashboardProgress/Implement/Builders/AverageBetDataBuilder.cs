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
            var base1 = response.Spin.GetTotalBetSpinAmount(_featureAverageBetId);
            var base2 = response.AllWins.GetTotalBetAmount(_featureAverageBetId);

            return new DoubleEventData(base1 != 0 ? base2 / (double)base1 : 0.0);
        }
    }
}
