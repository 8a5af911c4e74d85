/*
 * Watches game responses and raises GameBetDataUpdate and GameFeaturesUpdate, always through the
 * game thread environment. A feature update is raised only when the response's gameFeaturesUpdate
 * key is accepted and a non-empty feature array is at hand. If the response carries no features,
 * they are fetched once through GameFeatureRequestor. The last accepted key is shared state
 * between response handling and reloads. A ReloadBetsRequest event-bus message triggers a fetch of
 * its own, and Dispose ends that subscription.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero.Threading;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components.HigherMaxBet;

namespace BRITEVEX.Machines.Networking.API
{
	public class ResponseTracker : IResponseTracker, IResponseTrackerEvent, IDisposable
	{
		private readonly IEventBusSubscriber _eventBusSubscriber;
		private readonly IThreadEnvironment _gameThreadEnvironment;
		/// <summary>
		/// Starts empty, so the first key that is not blank is always accepted.
		/// </summary>
		private string _featureKey;
		private IDisposable _disposable;

		/// <summary>
		/// OnResponse calls DoRequest on this; if it is null, the call throws inside the try and
		/// the fetch yields null.
		/// </summary>
		public IGameFeatureRequestor GameFeatureRequestor { get; set; }
		/// <summary>
		/// Both events start with a no-op handler, so Invoke needs no null check.
		/// </summary>
		public event Action<IReadOnlyCollection<NreGameFeature>> GameFeaturesUpdate = _ => { };
		public event Action<BetInfoDto> GameBetDataUpdate = _ => { };

		public ResponseTracker(IThreadEnvironment gameThreadEnvironment, IEventBusSubscriber eventBusSubscriber)
		{
			_featureKey = string.Empty;
			_gameThreadEnvironment = gameThreadEnvironment;
			_eventBusSubscriber = eventBusSubscriber;
			SubscribEventBus();
		}

		private void SubscribEventBus()
		{
			// The returned handle is kept so Dispose can unsubscribe.
			_disposable = _eventBusSubscriber.SubscribeSimple("SM.Machines:ResponseTracker", "ReloadBetsRequest", OnReloadBets);
		}

		/// <summary>
		/// Fetches features without any response; the event fires only if the fetched key is
		/// accepted and the fetch returns at least one feature.
		/// </summary>
		private async void OnReloadBets()
		{
			NreGameFeature[] feature = null;
			NreGameFeaturesInfo gameFeaturesInfo = await ReceiveGameFeature();
				
			if (UpdateGameFeatureKey(gameFeaturesInfo))
			{
				feature = gameFeaturesInfo.availableGameFeatures;
			}

			if (IsGameFeatureExist(feature))
			{
				_gameThreadEnvironment.MarshalAsync(() => GameFeaturesUpdate.Invoke(feature));
			}
		}

		public virtual async Task ProcessResponse(IGameResponse response)
		{
			if (response != null)  // some requests return null result
			{
				TrackBetInfo(response.GameResponseDto.BetInfoDto);

				NreGameFeaturesInfo info = response.GameResponseDto.GameFeaturesInfo;
				
				await TrackFeatureInfo(info);
			}
		}

		/// <summary>
		/// Nothing happens unless the response's key is accepted. At that point _featureKey already
		/// holds the new key, so a follow-up fetch with the same key is accepted only if it brings
		/// features.
		/// </summary>
		private async Task TrackFeatureInfo(NreGameFeaturesInfo info)
		{
			if (UpdateGameFeatureKey(info))
			{
				NreGameFeature[] feature = info.availableGameFeatures;
				
				if (!IsGameFeatureExist(feature))
				{
					NreGameFeaturesInfo gameFeaturesInfo = await ReceiveGameFeature();
				
					if (UpdateGameFeatureKey(gameFeaturesInfo))
					{
						feature = gameFeaturesInfo.availableGameFeatures;
					}
				}
				
				if (IsGameFeatureExist(feature))
				{
					_gameThreadEnvironment.MarshalAsync(() => GameFeaturesUpdate.Invoke(feature));
				}
			}
		}

		/// <summary>
		/// Runs on the game thread and always completes tcs, with null on any exception, so the
		/// awaiting fetch does not fault from here.
		/// </summary>
		private async void OnResponse(TaskCompletionSource<NreGameFeaturesInfo> tcs)
		{
			try
			{
				NreGameFeaturesInfo result = await GameFeatureRequestor.DoRequest();
				tcs.TrySetResult(result);
			}
			catch (Exception)
			{
				// a failed request yields no feature info, same as a null result
				tcs.TrySetResult(null);
			}
		} 
		
		/// <summary>
		/// Marshal schedules OnResponse on the game thread; the caller then awaits the completion
		/// source that OnResponse fills.
		/// </summary>
		private async Task<NreGameFeaturesInfo> ReceiveGameFeature()
		{
			var tcs = new TaskCompletionSource<NreGameFeaturesInfo>();
			_gameThreadEnvironment.Marshal(() => OnResponse(tcs));
			return await tcs.Task;
		}

		private void TrackBetInfo(BetInfoDto info)
		{
			// Bet info is forwarded only when Bet and Multiplier are both set.
			if (info != null && info.Bet != null && info.Multiplier != null)
			{
				_gameThreadEnvironment.MarshalAsync(() => GameBetDataUpdate.Invoke(info));
			}
		}

		/// <summary>
		/// Accepts info whose key is not blank and either differs from the stored key or comes with
		/// features, and stores that key. With "a" stored, key "a" and no features gives false, key
		/// "a" with two features gives true, and key "b" with null features gives true.
		/// </summary>
		private bool UpdateGameFeatureKey(NreGameFeaturesInfo info)
		{
			bool isKeyUpdated = false;
			
			if (info != null)
			{
				string key = info.gameFeaturesUpdate;
				
				if (IsGameFeatureKeyExist(key))
				{
					if (!_featureKey.Equals(key) || IsGameFeatureExist(info.availableGameFeatures))
					{
						_featureKey = key;
						isKeyUpdated = true;
					}
				}
					
			}
			return isKeyUpdated;
		}

		private static bool IsGameFeatureExist(NreGameFeature[] feature)
		{
			return feature != null && feature.Length > 0;
		}
		
		private static bool IsGameFeatureKeyExist(string key)
		{
			return !string.IsNullOrWhiteSpace(key);
		}

		public void Dispose()
		{
			_disposable.Dispose();
		}
	}

	/// <summary>
	/// Ignores responses, but the base constructor still subscribes it to reload requests, so
	/// OnReloadBets can still raise GameFeaturesUpdate.
	/// </summary>
	public class FakeResponseTracker : ResponseTracker
	{
		public FakeResponseTracker(IThreadEnvironment gameThreadEnvironment, IEventBusSubscriber eventBusSubscriber) : base(gameThreadEnvironment, eventBusSubscriber)
		{
		}

		public override Task ProcessResponse(IGameResponse response)
		{
			return Core.Utils.TaskUtils.CompletedTask;
		}
	}
}
