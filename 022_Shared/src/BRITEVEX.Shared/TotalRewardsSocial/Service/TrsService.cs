/*
 * Manages the rewards widget client and loyalty data. Initialize copies per-tier multiplier values
 * into Percents, subscribes to loyalty and widget status events, then retries widget
 * initialization until it succeeds or the shared cancellation source is cancelled. Once
 * initialization succeeds, _initialized gates popup display, popup closing and widget refreshes.
 * Dispose cancels that source, which stops pending retries, delays and widget calls, and detaches
 * the loyalty update handler. Server notifications about shown popups go through the lobby API and
 * only log failures.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common;
using SYDENOR.Common.Extension;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.TotalRewardsSocial.Communicator;
using BRITEVEX.Shared.TotalRewardsSocial.Exceptions;
using XLog;

namespace BRITEVEX.Shared.TotalRewardsSocial.Service
{
	public class TrsService : IDisposable
	{
		private const String Currency = "USD";
		private const LogCategory BaseCategory = LogCategory.Social | LogCategory.Feature;

		/// <summary>
		/// Starts with an empty handler so TryInitialize can raise the event without a null check.
		/// </summary>
		public event System.Action OneRewardInitialized = () => { };

		/// <summary>
		/// Becomes true after the first three initialization attempts fail, and returns to false on
		/// the first later success.
		/// </summary>
		public Boolean IsMaintenance { get; private set; }

		public Boolean Enabled
		{
			get { return _gameSession.IsTrsEnabled; }
		}

		public Boolean Initialized
		{
			get { return _initialized; }
		}

		/// <summary>
		/// Keyed by loyalty tier, with each tier's mega bonus multiplier benefit value. It is
		/// filled once in Initialize and refilled on every loyalty Updated event.
		/// </summary>
		public readonly Dictionary<LoyaltyStatus, Double> Percents = new Dictionary<LoyaltyStatus, Double>();

		private static readonly Logger Log = LogManager.Default.GetLogger("TrsService");
		private readonly TrsSettings _settings;
		private readonly OneRewardSettings _oneRewardSettings;

		private readonly LobbyApi _lobbyApi;
		private readonly GameSession _gameSession;
		private readonly LoyaltyService _loyaltyService;
		private readonly LoyaltySettings _loyaltySettings;
		private readonly INetworkConnectionManager _networkConnectionManager;
		private readonly IOneReward _oneReward;

		private Boolean _initialized;
		private readonly CancellationTokenSource _cancellationSource;

		public TrsService(TrsSettings settings, OneRewardSettings oneRewardSettings, IOneReward oneReward, LobbyApi lobbyApi,
			GameSession gameSession, LoyaltyService loyaltyService, LoyaltySettings loyaltySettings, INetworkConnectionManager networkConnectionManager)
		{
			_settings = settings;
			_oneRewardSettings = oneRewardSettings;
			_oneReward = oneReward;
			_lobbyApi = lobbyApi;
			_gameSession = gameSession;
			_loyaltyService = loyaltyService;
			_loyaltySettings = loyaltySettings;
			_networkConnectionManager = networkConnectionManager;
			_cancellationSource = new CancellationTokenSource();
		}

		/// <summary>
		/// Declared async void, so callers cannot await completion. Percents is filled and handlers
		/// are attached before the retry loop starts, so Percents has values even while the widget
		/// is still unavailable. Cancellation from Dispose is swallowed here.
		/// </summary>
		public async void Initialize(GameFeatures features)
		{
			UpdateLoyaltyValues();
			_loyaltyService.Updated += UpdateLoyaltyValues;
			_oneReward.StatusChanged += OnOneRewardStatusChanged;
			try
			{
				await InitializeWidget(_cancellationSource.Token, features);
			}
			catch (OperationCanceledException)
			{}
		}

		public void Dispose()
		{
			_loyaltyService.Updated -= UpdateLoyaltyValues;
			// Cancelling ends the InitializeWidget retry loop and any token-aware widget call or
			// delay still in progress.
			_cancellationSource.Cancel();
		}

		public async Task ShowPopup(IViewContext viewContext)
		{
			// The connection check runs before the _initialized check, so offline callers get the
			// exception even when the widget was never initialized.
			if (_networkConnectionManager.ConnectionType == NetworkConnection.NotConnected)
				throw new NoResponseException("Can not open one reward widget without internet.", true);
			// When initialization has not succeeded yet, the call returns without showing anything
			// or reporting an error.
			if (_initialized)
			{
				try
				{
					await _oneReward.ShowPopup(_cancellationSource.Token);
				}
				catch (OperationCanceledException)
				{}
			}
		}

		public void ClosePopup()
		{
			if (!_initialized)
				return;
			_oneReward.ClosePopup();
		}

		private void UpdateLoyaltyValues()
		{
			Percents[LoyaltyStatus.Bronze] = _loyaltyService.GetBenefitRealValue(LoyaltyStatus.Bronze, LoyaltyBenefit.TRSMegaBonusMultiplier);
			Percents[LoyaltyStatus.Silver] = _loyaltyService.GetBenefitRealValue(LoyaltyStatus.Silver, LoyaltyBenefit.TRSMegaBonusMultiplier);
			Percents[LoyaltyStatus.Gold] = _loyaltyService.GetBenefitRealValue(LoyaltyStatus.Gold, LoyaltyBenefit.TRSMegaBonusMultiplier);
			Percents[LoyaltyStatus.Platinum] = _loyaltyService.GetBenefitRealValue(LoyaltyStatus.Platinum, LoyaltyBenefit.TRSMegaBonusMultiplier);
			Percents[LoyaltyStatus.Diamond] = _loyaltyService.GetBenefitRealValue(LoyaltyStatus.Diamond, LoyaltyBenefit.TRSMegaBonusMultiplier);
			Percents[LoyaltyStatus.RoyalDiamond] = _loyaltyService.GetBenefitRealValue(LoyaltyStatus.RoyalDiamond, LoyaltyBenefit.TRSMegaBonusMultiplier);
		}

		/// <summary>
		/// Waits 5 seconds, and Dispose can cut that wait short, before refreshing the widget and
		/// forcing a loyalty update.
		/// </summary>
		public async void UpdateLoyaltyStatus()
		{
			if (!_gameSession.IsTrsEnabled) return;
			try
			{
				await Task.Delay(5000, _cancellationSource.Token);
			}
			catch (OperationCanceledException)
			{
				return;
			}
			// Update is async void, so the widget refresh is not awaited and runs alongside the
			// loyalty update below.
			Update();
			await _loyaltyService.Update(true);
		}

		private async void Update()
		{
			if (_initialized)
			{
				try
				{
					await _oneReward.Update(_cancellationSource.Token);
				}
				catch (OneRewardException exception)
				{
					Log.Warn(BaseCategory | LogCategory.Update, "OneReward widget update failed", exception);
				}
				catch (OperationCanceledException)
				{}
			}
		}

		/// <summary>
		/// Unlike NotifyAboutIntroductionPopup, this notification is skipped when the session has
		/// the feature disabled.
		/// </summary>
		public async void NotifyAboutWelcomePopup()
		{
			if (!_gameSession.IsTrsEnabled) return;
			try
			{
				await _lobbyApi.NotifyServerAboutClientEvent("welcome_popup_shown");
			}
			catch (AppException exception)
			{
				Log.Error(BaseCategory | LogCategory.Api, "Couldn't notify server about client event", exception);
			}
		}

		public async void NotifyAboutIntroductionPopup()
		{
			try
			{
				await _lobbyApi.NotifyServerAboutClientEvent("introduction_popup_shown");
			}
			catch (AppException exception)
			{
				Log.Error(BaseCategory | LogCategory.Api, "Couldn't notify server about client event", exception);
			}
		}

		private async Task<Boolean> TryInitialize(CancellationToken token, GameFeatures features)
		{
			try
			{
				Log.Debug(BaseCategory | LogCategory.Init, "Try to initialize OneReward widget");
				await _oneReward.Initialize(_oneRewardSettings.OneRewardUrl, _oneRewardSettings.AppKey, _oneRewardSettings.UserId, _oneRewardSettings.SessionId, Currency, token);
				// The flag is set before the event fires, so handlers already see Initialized as
				// true.
				_initialized = true;
				OneRewardInitialized();
				Log.Debug(BaseCategory | LogCategory.Init, "OneReward widget was successfully initialized");
				var socialStatus = _oneReward.StatusId;
				// Adjusts the widget status id to the LoyaltyStatus numbering when the OneClient
				// feature is absent. For example, id 2 becomes enum value 3.
				if (!features.Contains(GameFeature.TotalRewardsSystemOneClient))
				{
					++socialStatus;
				}
				var loyaltyStatus = (LoyaltyStatus)socialStatus;
				var statusPoints = _oneReward.StatusPoints;
				Log.Debug(BaseCategory | LogCategory.Init, String.Format("OneReward widget social status: {0}", loyaltyStatus));
				Log.Debug(BaseCategory | LogCategory.Init, String.Format("OneReward widget status points: {0}", statusPoints));
				// Mismatches with the cached settings are only logged, and the cached values stay
				// unchanged.
				if (loyaltyStatus != _loyaltySettings.SocialStatus.Value)
				{
					Log.Warn(BaseCategory | LogCategory.Init, String.Format("OneReward widget social status: {0}, but cached value is {1}", loyaltyStatus, _loyaltySettings.SocialStatus.Value));
				}
				if (!statusPoints.Equals(_loyaltySettings.StatusPoints.Value))
				{
					Log.Warn(BaseCategory | LogCategory.Init, String.Format("OneReward widget status points: {0}, but cached value is {1}", statusPoints, _loyaltySettings.StatusPoints.Value));
				}
				return true;
			}
			catch (OneRewardException exception)
			{
				Log.Warn(BaseCategory | LogCategory.Api, "OneReward widget initialization was failed.", exception);
				return false;
			}
		}

		private async void OnOneRewardStatusChanged(Int32 oldStatus, Int32 newStatus)
		{
			// The timeout is in seconds, so a setting of 5 gives a 5000 ms delay. This delay does
			// not use the cancellation token.
			await Task.Delay(_settings.LoyaltyUpdateTimeout * 1000);
			await _loyaltyService.Update(true);
		}

		private async Task InitializeWidget(CancellationToken token, GameFeatures features)
		{
			// The retry schedule is three attempts back to back, then two attempts each followed
			// by a 10 second wait, then attempts every 30 seconds for as long as it takes. For
			// example, attempt 4 fails, then a 10 s wait, attempt 5, another 10 s wait, attempt 6,
			// then a 30 s wait.
			for (var attempt = 0; attempt < 3; attempt++)
			{
				if (await TryInitialize(token, features))
				{
					IsMaintenance = false;
					return;
				}
				// No delay observes the token in this phase, so the explicit check is what lets
				// cancellation stop the immediate retries.
				token.ThrowIfCancellationRequested();
			}
			IsMaintenance = true;
			for (var i = 0; i < 2; i++)
			{
				if (await TryInitialize(token, features))
				{
					IsMaintenance = false;
					return;
				}
				await Task.Delay(TimeSpan.FromSeconds(10), token);
				token.ThrowIfCancellationRequested();
			}
			// The loop never gives up. It exits only on a successful attempt or when cancellation
			// throws.
			while (true)
			{
				if (await TryInitialize(token, features))
				{
					IsMaintenance = false;
					return;
				}
				await Task.Delay(TimeSpan.FromSeconds(30), token);
				token.ThrowIfCancellationRequested();
			}
		}
	}
}
