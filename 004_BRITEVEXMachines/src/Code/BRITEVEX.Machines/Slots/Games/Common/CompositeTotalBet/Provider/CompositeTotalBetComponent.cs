/*
 * Adds a feature bet on top of the plain total bet, using a value that IFeatureBetCalculator
 * derives from the current feature bet. Besides the inherited total bet listening, it subscribes
 * to FeatureBetChanged between start and stop. Both kinds of change end in
 * OnCompositeTotalBetChanged, which republishes the bet and raises the event.
 */
using EventBus;
using JetBrains.Annotations;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Games.Common.FeatureBet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Provider
{
	[UsedImplicitly]
	public class CompositeTotalBetComponent : StubCompositeTotalBetComponent
	{
		protected readonly IFeatureBetCalculator FeatureBetCalculator;
		
		private readonly IFeatureBet _featureBet;
		
		public CompositeTotalBetComponent(IFeatureBetCalculator featureBetCalculator, IFeatureBet featureBet,
			BetManager betManager, BetCalculator betCalculator, IBalanceProvider balanceProvider, IEventBusService eventBusService)
			: base(betManager, betCalculator, balanceProvider, eventBusService)
		{
			FeatureBetCalculator = featureBetCalculator;
			_featureBet = featureBet;
		}
		
		protected override void OnStart()
		{
			base.OnStart();  
			_featureBet.FeatureBetChanged += FeatureBetOnFeatureBetChanged;
		}

		protected override void OnStop()
		{
			_featureBet.FeatureBetChanged -= FeatureBetOnFeatureBetChanged;
			base.OnStop();
		}

		private void FeatureBetOnFeatureBetChanged(double featureBet)
		{
			OnCompositeTotalBetChanged();
		}

		public override double CurrentTotalBet
		{
			// Uses CalculateFeatureBetValue on the feature bet alone, whereas GetCompositeTotalBet
			// uses the by-total-bet variant.
			get { return GetTotalBetByFeatureBet(_featureBet.CurrentFeatureBet); }
		}

		public override double GetCompositeTotalBet(double totalBet)
		{
			return totalBet + FeatureBetCalculator.CalculateFeatureBetValueByTotalBet(_featureBet.CurrentFeatureBet, totalBet);
		}

		public override double GetTotalBetByCompositeTotalBet(double compositeTotalBet)
		{
			// Inverse of GetCompositeTotalBet: the calculator splits the feature part back out of
			// a composite value under the current feature bet.
			return compositeTotalBet - FeatureBetCalculator.GetFeatureBetByCompositeTotalBet(compositeTotalBet, _featureBet.CurrentFeatureBet);		
		}
		
		private double GetTotalBetByFeatureBet(double featureBet)
		{
			return BetManager.TotalBet + FeatureBetCalculator.CalculateFeatureBetValue(featureBet);
		}	
		
		/// <summary>
		/// The feature value is recomputed for the lower bet, so GetLowerTotalBet compares that
		/// level's full cost against the balance.
		/// </summary>
		protected override double GetCompositeLowerTotalBet(double totalBet, out double lowerTotalBet)
		{
			lowerTotalBet = BetCalculator.GetLowerTotalBetThen(totalBet);
			var featureBet = _featureBet.CurrentFeatureBet;
			var value = FeatureBetCalculator.CalculateFeatureBetValueByTotalBet(featureBet, lowerTotalBet);	
			return lowerTotalBet + value;
		}
	}
}
