/*
 * Computes a composite total bet whose feature bet part depends on the bet range the total bet
 * falls into, not on one current feature bet. Each computation maps a total bet to a range id
 * through IBetRange, looks up that range's feature bet, and adds the calculated feature bet value
 * to the total bet. The event wiring and balance walk-down are inherited from
 * CompositeTotalBetComponent.
 */
using EventBus;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureBet.Contracts;
using JetBrains.Annotations;

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Provider
{
	/// <summary>
	/// Use if FeatureBet value can changed   
	/// </summary>
	[UsedImplicitly]
	public class CompositeTotalBetByRangeComponent : CompositeTotalBetComponent
	{
		private readonly IFeatureBetByRange _featureBetByRange;
		private readonly IBetRange _betRange;

		public CompositeTotalBetByRangeComponent(IFeatureBetCalculator featureBetCalculator, 
		IFeatureBetByRange featureBetByRange,
		IBetRange betRange, BetManager betManager, BetCalculator betCalculator,
		IBalanceProvider balanceProvider, IEventBusService eventBusService) 
			: base(featureBetCalculator, featureBetByRange, betManager, betCalculator, balanceProvider, eventBusService)
		{
			_featureBetByRange = featureBetByRange;
			_betRange = betRange;
		}

		public override double GetCompositeTotalBet(double totalBet)
		{
			return totalBet + FeatureBetCalculator.CalculateFeatureBetValueByTotalBet(
					       _featureBetByRange.GetFeatureBetByRangeId(_betRange.GetRangeIdByTotalBet(totalBet)), totalBet);
		}
		
		/// <summary>
		/// Steps down one bet level, then prices the feature bet by the lower bet's own range. A
		/// level that crosses a range boundary therefore uses the new range's feature bet.
		/// </summary>
		protected override double GetCompositeLowerTotalBet(double totalBet, out double lowerTotalBet)
		{
			lowerTotalBet = BetCalculator.GetLowerTotalBetThen(totalBet);
			var id = _betRange.GetRangeIdByTotalBet(lowerTotalBet);
			var featureBet = _featureBetByRange.GetFeatureBetByRangeId(id);
			var fb =  FeatureBetCalculator.CalculateFeatureBetValueByTotalBet(featureBet, lowerTotalBet);
			return lowerTotalBet + fb;
		}

	}
}
