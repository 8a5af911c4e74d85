/*
 * Holds the bet and multiplier lists a bet manager chooses from, and answers event-bus requests
 * for the total bet and the maximum total bet. Each list has an All array and an Available array.
 * The public getter returns All when the mode is All or when Available is null, and returns
 * Available otherwise. UpdateBet and UpdateMultiplier turn a feature id into an index into
 * whichever list the getter yields at that moment. Request subscriptions are stored and ended
 * together in Dispose.
 */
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
	public abstract partial class BetManager : IDisposable
	{
		protected const string BetFeatureName = "BET";
		protected const string MultiplierFeatureName = "MULTIPLIER";

		/// <summary>
		/// The same topic is used both to receive requests and to publish the answers.
		/// </summary>
		private const string MachinesActivityTopic = "BRITEVEX.Machines:MachinesActivity";

		private readonly IEventBusService _eventBusService;
		/// <summary>
		/// Filled by SubscribeOnRequest, so Dispose can end every subscription in one pass.
		/// </summary>
		private readonly List<IDisposable> _requestSubscriptions = new List<IDisposable>();

		protected IUserInfoProvider UserInfoProvider { get; private set; }

		/// <summary>
		/// Chains to the constructor that takes a GameSession; an IGameSession that is not a
		/// GameSession arrives there as null through the as cast.
		/// </summary>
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
				// The setter writes both arrays, so assigning BetsFeatures resets the available
				// list to the full one.
				BetsFeaturesAll = value;
				BetsFeaturesAvailable = value;
			}
		}

		public Multiplier[] MultipliersFeatures
		{
			get { return BetsFeaturesMode == BetsFeaturesMode.All || MultipliersFeaturesAvailable == null ? MultipliersFeaturesAll : MultipliersFeaturesAvailable; }
			protected set
			{
				// As with bets, the setter makes the available multipliers equal to the full list.
				MultipliersFeaturesAll = value;
				MultipliersFeaturesAvailable = value;
			}
		}

		public Bet[] BetsFeaturesAll { get; protected set; }
		public Bet[] BetsFeaturesAvailable { get; protected set; }
		public Multiplier[] MultipliersFeaturesAll { get; protected set; }
		public Multiplier[] MultipliersFeaturesAvailable { get; protected set; }

		public virtual void UpdateBet(int betId)
		{
			// The id is looked up in the list the BetsFeatures getter returns now, which in
			// Available mode is not BetsFeaturesAll.
			CurrentBetIndex = GetFeatureIndexById(BetsFeatures, betId, CurrentBetIndex);
		}

		public virtual void UpdateMultiplier(int multiplierId)
		{
			CurrentMultiplierIndex = GetFeatureIndexById(MultipliersFeatures, multiplierId, CurrentMultiplierIndex);
		}

		protected bool SupportFeature(Features feature)
		{
			// HasFlag requires every bit of the given value to be set, so a combined value passes
			// only when all of its flags are supported.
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
			// The answer reads TotalBet at the time of each request, not when subscribing, so it
			// always publishes the current value.
			SubscribeOnRequest(EventBusEvents.TotalBetRequest, () => _eventBusService.Publish(MachinesActivityTopic, EventBusEvents.TotalBetChanged, TotalBet));
		}

		protected void SubscribeOnMaxBetRequest()
		{
			SubscribeOnRequest(EventBusEvents.MaxTotalBetRequest, () => _eventBusService.Publish(MachinesActivityTopic, EventBusEvents.MaxTotalBetChanged, MaxTotalBet));
		}

		private void SubscribeOnRequest(string request, Action answer)
		{
			// Without an event bus no subscription is made, and these requests are never answered.
			if (_eventBusService == null)
				return;
			_requestSubscriptions.Add(_eventBusService.SubscribeSimple(MachinesActivityTopic, request, answer));
		}

		public virtual void Dispose()
		{
			// Disposes every stored subscription and then clears the list, so a second Dispose
			// call has nothing left to dispose.
			foreach (var subscription in _requestSubscriptions)
			{
				subscription.Dispose();
			}
			_requestSubscriptions.Clear();
		}
	}
}
