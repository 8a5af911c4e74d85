/*
 * Tracks a total-bet threshold for each feature and tells listeners whether the current composite
 * total bet is above, below or equal to it. Feature ids must be registered through InitData or
 * SetFeaturesIds before OnInitialize. OnInitialize subscribes to eligibility results and starts
 * the first update. UpdateSegmentationInfo picks a threshold source: bet ranges, an eligibility
 * request answered over the event bus, or the async valued segmentation service. Each source
 * rebuilds both dictionaries under lockObject and dispatches a SegmentationTotalBetChangedEvent
 * per feature. After OnStart, total-bet changes re-evaluate the stored thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Core.Utils;
using DynamicConfig;
using Linq.Extras;
using Newtonsoft.Json;
using ReelsEngine;
using BRITEVEX.Eligibility.API.Model;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using SM.Segmentation.API;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.ValuedSegmentation.API.Model;
using BRITEVEX.ValuedSegmentation.API.Service;
using IEventBusService = global::EventBus.IEventBusService;

namespace BRITEVEX.Machines.Slots.Components.Segmentation
{
	class SegmentationTotalBetComponent : SlotComponentBase, ITotalBetSegmentation
	{
		private readonly IValuedSegmentationService _segmentation;
		private readonly ICompositeTotalBet _compositeTotalBetComponent;
		/// <summary>
		/// Order matters: index i is matched to bet range id i and to FeatureTotalBets[i] in
		/// eligibility results.
		/// </summary>
		private readonly List<string> _featuresIds = new List<string>();
		private readonly BetManager _betManager;
		private readonly IFeatureProvider _featureProvider;
		private readonly IEventBusService _eventBusService;

		/// <summary>
		/// These hold the threshold and the last reported state per feature name; both are replaced
		/// together under lockObject and share the same keys.
		/// </summary>
		private Dictionary<string, double> _featuresTotalBets;
		private Dictionary<string, SegmentationTotalBetChangedState> _featuresStates;

		/// <summary>
		/// Holds events when ShouldSendEventImmediately is false and OnStart has not yet run;
		/// OnStart dispatches and clears them.
		/// </summary>
		private List<SegmentationTotalBetChangedEvent> _events = new List<SegmentationTotalBetChangedEvent>();

		private bool _wasCallOnStartMethod;

		private CompositeDisposable _subscriptions;
		private readonly IDynamicConfig _dynamicConfig;
		private readonly IBetRange _betRangeComponent;

		/// <summary>
		/// Guards the dictionaries, because async segmentation results, eligibility callbacks and
		/// bet changes arrive at different times.
		/// </summary>
		private object lockObject = new object();
		/// <summary>
		/// True by default; InitData can turn it off, and each UpdatedSegmentationTotalBet event
		/// turns it back on.
		/// </summary>
		public bool ShouldSendEventImmediately = true;

		public SegmentationTotalBetComponent(IValuedSegmentationService valuedSegmentationService, ICompositeTotalBet compositeTotalBetComponent, BetManager betManager, IFeatureProvider featureProvider, IEventBusService eventBusService, IDynamicConfig dynamicConfig, IBetRange betRangeComponent)
		{
			_segmentation = valuedSegmentationService;
			_compositeTotalBetComponent = compositeTotalBetComponent;
			_betManager = betManager;
			_featureProvider = featureProvider;
			_eventBusService = eventBusService;
			_dynamicConfig = dynamicConfig;
			_betRangeComponent = betRangeComponent;
			_featuresTotalBets = new Dictionary<string, double>();
			_featuresStates = new Dictionary<string, SegmentationTotalBetChangedState>();
		}

		public void SetFeaturesIds(params string[] ids)
		{
			// Throws on an id that is already registered, including a repeat within the same call;
			// ids added before the duplicate stay registered.
			foreach (string id in ids)
			{
				if (_featuresIds.Contains(id))
				{
					throw new InvalidOperationException($"_featuresIds already contains {id} id");
				}
				_featuresIds.Add(id);
			}
		}

		public SegmentationTotalBetChangedState GetSegmentStateByCurrentBet(string featureName)
		{
			var featureBet = GetSegmentByFeatureName(featureName);
			// For a feature with no threshold yet, NaN fails both comparisons, so the state comes
			// out as EqualSegment.
			return GetFeatureStateByTotalBet(featureBet);
		}

		/// <summary>
		/// Returns NaN for a feature with no threshold, for example before the first update or
		/// after an empty segment.
		/// </summary>
		public double GetSegmentByFeatureName(string featureName)
		{
			if (!_featuresTotalBets.TryGetValue(featureName, out var totalBet))
			{
				totalBet = double.NaN;
			}
			return totalBet;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The subscription is in place before UpdateSegmentationInfo may publish
			// RequestEligibilityTotalBets, whose answer arrives through this handler.
			_subscriptions = new CompositeDisposable(
				_eventBusService.Subscribe<EligibilityModel>("BRITEVEX.Eligibility", "EligibilityTotalBetsUpdated", UpdateFeatureStatesByEligibility)
			);
			UpdateSegmentationInfo();
		}

		protected override bool HandleEvent(IEvent e)
		{
			// SegmentationTotalBetEventsBuilder sends this event on a retrigger; it forces
			// immediate dispatch and fetches the thresholds again.
			if (SimpleEventWithId.IsSimpleEvent(e, "UpdatedSegmentationTotalBet"))
			{
				ShouldSendEventImmediately = true;
				UpdateSegmentationInfo();
			}
			return base.HandleEvent(e);
		}

		protected override void OnStart()
		{
			base.OnStart();
			_wasCallOnStartMethod = true;
			// Flushes the events queued by updates that arrived before start; later updates skip
			// the queue because _wasCallOnStartMethod is now true.
			foreach (var @event in _events)
			{
				GameEnvironment.SlotEventDispatcher.Dispatch(@event);
			}
			_events.Clear();

			// Bet changes are tracked only between OnStart and OnStop.
			_compositeTotalBetComponent.CompositeTotalBetChanged += OnTotalBetChanged;
		}

		protected override void OnStop()
		{
			_compositeTotalBetComponent.CompositeTotalBetChanged -= OnTotalBetChanged;
			base.OnStop();
		}

		protected override void OnDispose()
		{
			_subscriptions.Dispose();
			base.OnDispose();
		}

		private async void UpdateSegmentationInfo()
		{
			// When bet ranges exist, the minimum total bet of range i becomes the threshold of
			// feature i. The values go through the eligibility path in a model built with this
			// game's id.
			if (_betRangeComponent.BetRangeInfos.Count > 0)
			{
				var totalBets = new List<double>();
				for (int i = 0; i < _featuresIds.Count; ++i)
				{
					totalBets.Add(_betRangeComponent.GetMinTotalBetByRangeId(i));
				}
				var eligibilityModel = new EligibilityModel(GameId, totalBets);
				UpdateFeatureStatesByEligibility(eligibilityModel);
				return;
			}

			var includedMachines = _dynamicConfig.GetArrayOf<int>("machine_eligibility:included_machines");
			// Eligibility is used only when the feature flag is on and this machine is in the
			// dynamic-config list; the answer comes back later through
			// UpdateFeatureStatesByEligibility.
			if (_featureProvider.IsSegmentIdEnabled(GameFeature.CheaterByBet_V2_EligibilityFeatureId) && includedMachines.Contains(GameId))
			{
				_eventBusService.Publish("BRITEVEX.Eligibility", "RequestEligibilityTotalBets", GameId);
				return;
			}

			// The fallback asks the valued segmentation service about the registered features,
			// passing the bet manager's max total bet; the states update only after the await
			// completes.
			UpdateStatesByValuedSegmentation(await _segmentation.GetFirstSegmentationValue(_featuresIds, _betManager.MaxTotalBet));
		}

		private void UpdateStatesByValuedSegmentation(SegmentationModel segmentationValues)
		{
			lock (lockObject)
			{
				_featuresTotalBets = new Dictionary<string, double>();
				_featuresStates = new Dictionary<string, SegmentationTotalBetChangedState>();
				// An empty result clears every threshold and reports EmptySegment for each
				// registered feature; these events are always dispatched at once, never queued.
				if (segmentationValues == SegmentationModel.Empty || segmentationValues.FeatureSegmentation.Count == 0)
				{
					foreach (var featureId in _featuresIds)
					{
						GameEnvironment.SlotEventDispatcher.Dispatch(new SegmentationTotalBetChangedEvent(featureId, SegmentationTotalBetChangedState.EmptySegment));
					}
					return;
				}
				foreach (var featureSegment in segmentationValues.FeatureSegmentation)
				{
					// Each segment value is parsed as JSON, and only its totalBet number is used.
					var res = JsonConvert.DeserializeAnonymousType(featureSegment.Value.ToString(), new { totalBet = 0d });
					var totalBet = res.totalBet;

					var featureTotalBet = GetFeatureStateByTotalBet(totalBet);

					// Add throws if the same feature name appears twice in one result.
					_featuresTotalBets.Add(featureSegment.Name, totalBet);
					_featuresStates.Add(featureSegment.Name, featureTotalBet);

					var @event = new SegmentationTotalBetChangedEvent(featureSegment.Name, featureTotalBet);

					// The event is dispatched immediately when the flag is set, queued before
					// OnStart, and dispatched directly after OnStart.
					if (ShouldSendEventImmediately)
					{
						GameEnvironment.SlotEventDispatcher.Dispatch(@event);
					}
					else if(!_wasCallOnStartMethod)
					{
						_events.Add(@event);
					}
					else
					{
						GameEnvironment.SlotEventDispatcher.Dispatch(@event);
					}
				}
			}
		}

		private void UpdateFeatureStatesByEligibility(EligibilityModel eligibilityModel)
		{
			// Eligibility results are published for any machine; results for another game are
			// ignored.
			if (eligibilityModel.MachineId != GameId)
			{
				return;
			}
			lock (lockObject)
			{
				_featuresTotalBets = new Dictionary<string, double>();
				_featuresStates = new Dictionary<string, SegmentationTotalBetChangedState>();
				if (eligibilityModel == EligibilityModel.Empty || eligibilityModel.FeatureTotalBets.IsNullOrEmpty())
				{
					foreach (var featureId in _featuresIds)
					{
						GameEnvironment.SlotEventDispatcher.Dispatch(new SegmentationTotalBetChangedEvent(featureId, SegmentationTotalBetChangedState.EmptySegment));
					}
					return;
				}
				for (var i = 0; i < _featuresIds.Count; ++i)
				{
					var featureId = _featuresIds[i];
					// Example: ids [A, B] with bets [2.5, 10] give A a threshold of 2.5 and B a
					// threshold of 10.
					var totalBet = eligibilityModel.FeatureTotalBets[i];

					var featureTotalBet = GetFeatureStateByTotalBet(totalBet);

					_featuresTotalBets.Add(featureId, totalBet);
					_featuresStates.Add(featureId, featureTotalBet);

					var @event = new SegmentationTotalBetChangedEvent(featureId, featureTotalBet);

					if (ShouldSendEventImmediately)
					{
						GameEnvironment.SlotEventDispatcher.Dispatch(@event);
					}
					else if(!_wasCallOnStartMethod)
					{
						_events.Add(@event);
					}
					else
					{
						GameEnvironment.SlotEventDispatcher.Dispatch(@event);
					}
				}
			}
		}

		private void OnTotalBetChanged()
		{
			// Compares each stored threshold with the new current bet and dispatches only when the
			// state has changed. Example: with a threshold of 5, a bet moving from 4 to 5 turns
			// BelowSegment into EqualSegment and fires one event; a bet moving from 5 to 5 fires
			// nothing.
			lock (lockObject)
			foreach (var featuresTotalBet in _featuresTotalBets)
			{
				var oldState = _featuresStates[featuresTotalBet.Key];

				var featureTotalBet = GetFeatureStateByTotalBet(featuresTotalBet.Value);

				if (featureTotalBet != oldState)
				{
					GameEnvironment.SlotEventDispatcher.Dispatch(new SegmentationTotalBetChangedEvent(featuresTotalBet.Key, featureTotalBet));
					_featuresStates[featuresTotalBet.Key] = featureTotalBet;
				}
			}
		}

		private SegmentationTotalBetChangedState GetFeatureStateByTotalBet(double totalBet)
		{
			// Example: a current bet of 10 against a threshold of 5 gives AboveSegment; a current
			// bet of 3 gives BelowSegment.
			if (_compositeTotalBetComponent.CurrentTotalBet > totalBet)
			{
				return SegmentationTotalBetChangedState.AboveSegment;
			}
			if (_compositeTotalBetComponent.CurrentTotalBet < totalBet)
			{
				return SegmentationTotalBetChangedState.BelowSegment;
			}
			return SegmentationTotalBetChangedState.EqualSegment;
		}

		public override void InitData(Dictionary<string, object> data)
		{
			// Each call registers at most one feature id, appended after any ids already
			// registered.
			if (data.ContainsKey("FeatureId"))
			{
				var featureId = Convert.ToString(data["FeatureId"]);
				_featuresIds.Add(featureId);
			}
			if (data.ContainsKey("ShouldSendEventImmediately"))
			{
				var sendImmediately = Convert.ToBoolean(data["ShouldSendEventImmediately"]);
				ShouldSendEventImmediately = sendImmediately;
			}
		}
	}
}
