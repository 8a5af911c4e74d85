/*
 * Base composite total bet provider in which the composite bet equals the plain total bet from
 * BetManager; subclasses override the virtual members to add a feature bet on top. On initialize
 * it publishes the current bet as BetInfoUpdated and subscribes to UpdateBetInfo requests. Between
 * start and stop it also listens to BetManager.TotalBetChanged. Every change path ends in
 * OnCompositeTotalBetChanged, which republishes and then raises CompositeTotalBetChanged.
 */
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Seahawk.SDK.Extensions.Systems;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.EventBusExtensions.BetInfo;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Provider
{
	[UsedImplicitly]
	public class StubCompositeTotalBetComponent : SlotComponentBase, ICompositeTotalBet
	{
		/// <summary>
		/// Starts as an empty delegate, so raising the event needs no null check even with no
		/// subscribers.
		/// </summary>
		public event Action CompositeTotalBetChanged = ()=>{};

		protected readonly BetManager BetManager;
		protected readonly BetCalculator BetCalculator;
		private readonly IBalanceProvider _balanceProvider;
		private readonly IEventBusService _eventBusService;

		private IDisposable _updateBetInfoSubscription;

		public StubCompositeTotalBetComponent(BetManager betManager, BetCalculator betCalculator, IBalanceProvider balanceProvider, IEventBusService eventBusService)
		{
			BetManager = betManager;
			BetCalculator = betCalculator;
			_balanceProvider = balanceProvider;
			_eventBusService = eventBusService;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Published once before subscribing, so listeners receive the starting bet without
			// waiting for a change.
			PublishTotalBet();
			_updateBetInfoSubscription =
				_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "UpdateBetInfo", BetManagerOnTotalBetChanged);
		}
		
		protected override void OnStart()
		{
			base.OnStart();
			BetManager.TotalBetChanged += BetManagerOnTotalBetChanged;
		}

		protected override void OnStop()
		{
			BetManager.TotalBetChanged -= BetManagerOnTotalBetChanged;
			base.OnStop();
		}
		
		private void BetManagerOnTotalBetChanged()
		{
			OnCompositeTotalBetChanged();
		}

		protected virtual void OnCompositeTotalBetChanged()
		{
			PublishTotalBet();
			CompositeTotalBetChanged();
		}

		private void PublishTotalBet()
		{
			_eventBusService.Publish("BRITEVEX.Machines:MachinesActivity", "BetInfoUpdated",
				new DefaultTotalBetDto(CurrentTotalBet));
		}

		public virtual double CurrentTotalBet
		{
			get { return BetManager.TotalBet; }
		}
		
		public virtual double GetCompositeTotalBet(double totalBet)
		{
			return totalBet;
		}
		
		public virtual double GetTotalBetByCompositeTotalBet(double compositeTotalBet)
		{
			return compositeTotalBet;
		}

		/// <summary>
		/// Walks down bet levels until the composite cost of a lower level fits the display
		/// balance, and returns that plain total bet rather than the composite value. Example with
		/// the stub: balance 3, and GetLowerTotalBetThen yields 5 from 10 and then 2 from 5; 5 &gt;
		/// 3 recurses from 5, then 2 &lt;= 3 returns 2.
		/// </summary>
		public double GetLowerTotalBet(double totalBet)
		{
			double lowerTotalBet;
		    double value = GetCompositeLowerTotalBet(totalBet, out lowerTotalBet);
            return value > _balanceProvider.Balance.DisplayBalance ?
				GetLowerTotalBet(lowerTotalBet) : lowerTotalBet;
		}
		
		/// <summary>
		/// Returns the composite cost of the next lower level through the out parameter's level;
		/// here no feature part is added.
		/// </summary>
		protected virtual double GetCompositeLowerTotalBet(double totalBet, out double lowerTotalBet)
		{
			lowerTotalBet = BetCalculator.GetLowerTotalBetThen(totalBet);
			return lowerTotalBet;
		}

		protected override void OnDispose()
		{
			_updateBetInfoSubscription.DisposeIfNotNull();
			base.OnDispose();
		}
	}
}
