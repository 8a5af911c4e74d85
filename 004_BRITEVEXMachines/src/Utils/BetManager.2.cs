using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines
{
	/// <summary>
	/// The newer generation of the bet manager, on the same class as the older one (NreUpdatebleBetManager's base):
	/// it is made from the session's interface, the user's info and the event bus; it keeps the game's bets and
	/// multipliers twice, all of them (<see cref="BetsFeaturesAll"/>, from the start of the game) and those the
	/// server makes available to the player (<see cref="BetsFeaturesAvailable"/>, updated with the game's features);
	/// <see cref="BetsFeatures"/> are the available ones in the usual mode (all of them until the server has named the
	/// available ones) and all of them in <see cref="BetsFeaturesMode.All"/>. The older generation sets one list, which
	/// stands for both, so it behaves as before. Other modules' bet requests on the event bus (the bonus game wrapper's
	/// TotalBetRequest and MaxTotalBetRequest) are answered on the machines' activity topic with the current total bet
	/// (TotalBetChanged) and the highest one (MaxTotalBetChanged), once the subclass subscribes to them.
	/// </summary>
	public abstract partial class BetManager : IDisposable
	{
		protected const string BetFeatureName = "BET";
		protected const string MultiplierFeatureName = "MULTIPLIER";

		private const string MachinesActivityTopic = "BRITEVEX.Machines:MachinesActivity";

		private readonly IEventBusService _eventBusService;
		private readonly List<IDisposable> _requestSubscriptions = new List<IDisposable>();

		protected IUserInfoProvider UserInfoProvider { get; private set; }

		// The newer generation reads the user's level from the user's info and overrides what of the older one reads
		// the concrete session (the level's highest bet and multiplier, the initializing).
		protected BetManager(IGameSession gameSession, IUserInfoProvider userInfoProvider, IEventBusService eventBusService)
			: this(gameSession as GameSession)
		{
			UserInfoProvider = userInfoProvider;
			_eventBusService = eventBusService;
		}

		public Bet[] BetsFeatures
		{
			get { return BetsFeaturesMode == BetsFeaturesMode.All || BetsFeaturesAvailable == null ? BetsFeaturesAll : BetsFeaturesAvailable; }
			protected set
			{
				BetsFeaturesAll = value;
				BetsFeaturesAvailable = value;
			}
		}

		public Multiplier[] MultipliersFeatures
		{
			get { return BetsFeaturesMode == BetsFeaturesMode.All || MultipliersFeaturesAvailable == null ? MultipliersFeaturesAll : MultipliersFeaturesAvailable; }
			protected set
			{
				MultipliersFeaturesAll = value;
				MultipliersFeaturesAvailable = value;
			}
		}

		public Bet[] BetsFeaturesAll { get; protected set; }
		public Bet[] BetsFeaturesAvailable { get; protected set; }
		public Multiplier[] MultipliersFeaturesAll { get; protected set; }
		public Multiplier[] MultipliersFeaturesAvailable { get; protected set; }

		/// <summary>Sets the bet of that id (if it can be set) without telling anyone.</summary>
		public virtual void UpdateBet(int betId)
		{
			CurrentBetIndex = GetFeatureIndexById(BetsFeatures, betId, CurrentBetIndex);
		}

		/// <summary>Sets the multiplier of that id (if it can be set) without telling anyone.</summary>
		public virtual void UpdateMultiplier(int multiplierId)
		{
			CurrentMultiplierIndex = GetFeatureIndexById(MultipliersFeatures, multiplierId, CurrentMultiplierIndex);
		}

		protected bool SupportFeature(Features feature)
		{
			return SupportedFeatures.HasFlag(feature);
		}

		protected void OnBetChanged(Bet bet)
		{
			BetChanged(bet);
		}

		protected void OnMultiplierChanged(Multiplier multiplier)
		{
			MultiplierChanged(multiplier);
		}

		protected void OnLinesChanged(int lines, bool silent)
		{
			LinesChanged(lines, silent);
		}

		protected void SubscribeOnBetRequest()
		{
			SubscribeOnRequest(EventBusEvents.TotalBetRequest, () => _eventBusService.Publish(MachinesActivityTopic, EventBusEvents.TotalBetChanged, TotalBet));
		}

		protected void SubscribeOnMaxBetRequest()
		{
			SubscribeOnRequest(EventBusEvents.MaxTotalBetRequest, () => _eventBusService.Publish(MachinesActivityTopic, EventBusEvents.MaxTotalBetChanged, MaxTotalBet));
		}

		private void SubscribeOnRequest(string request, Action answer)
		{
			if (_eventBusService == null)
				return;
			_requestSubscriptions.Add(_eventBusService.SubscribeSimple(MachinesActivityTopic, request, answer));
		}

		public virtual void Dispose()
		{
			foreach (var subscription in _requestSubscriptions)
			{
				subscription.Dispose();
			}
			_requestSubscriptions.Clear();
		}
	}
}
