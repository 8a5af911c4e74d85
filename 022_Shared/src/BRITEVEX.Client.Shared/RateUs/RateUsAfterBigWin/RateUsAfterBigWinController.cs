/*
 * Runs the rate-us prompt shown after a big win and reports through Complete whether the flow
 * counted as shown. OnStart shows the custom prompt only when the store review requester is
 * unavailable; otherwise it completes with false at once. TryShowRateUsPopup gates on stored
 * flags, close counters and the trigger interval, then ShowPopup waits for the popup assets, logs
 * impression analytics and shows the popup. CheckResult turns the user's choice into settings
 * updates and analytics, and for a confirmed survey it opens the survey either in the in-app web
 * view, pausing the game until it closes, or in the browser.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Network;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Env;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.InApp;
using XLog;

namespace BRITEVEX.Shared.RateUs.RateUsAfterBigWin
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    /// <summary>
    /// The bool result is false when the store review requester is available or when the popup
    /// returns NotShown; every other path here completes with true.
    /// </summary>
    public class RateUsAfterBigWinController : RateUsControllerBase<bool>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RateUsAfterBigWinController));

        private readonly RenvatraAnalytics _analytics;
        private readonly IInAppUriResolver _inAppUriResolver;
        private readonly IWebViewPopup _webViewPopup;
        private readonly Game _game;
        private readonly INetworkStatusMonitor _networkStatusMonitor;
        private readonly IBrowser _browser;
        /// <summary>
        /// Read once from dynamic config at construction: the survey URL, the seconds to wait
        /// before auto-closing the web view after it leaves the survey page, and whether the survey
        /// opens in the web view rather than the browser.
        /// </summary>
        private readonly string _surveyLink;
        private readonly int _surveyAutoClose;
        private readonly bool _surveyInPopUp;

        public RateUsAfterBigWinController(IOverlayFactory overlayFactory, UIFactory uiFactory, IStoreReviewRequestor storeReviewRequestor,
            IApplicationMarketplace applicationMarketplace,
            IRateUsSettings rateUsSettings, RenvatraAnalytics analytics, IRemoteAssetsHandler assetsHandler, IInAppUriResolver inAppUriResolver,
            IWebViewPopup webViewPopup, INetworkStatusMonitor networkStatusMonitor, Game game, IDynamicConfig dynamicConfig, IBrowser browser)
            : base(overlayFactory, uiFactory, assetsHandler, rateUsSettings, storeReviewRequestor, applicationMarketplace)
        {
            _analytics = analytics;
            _inAppUriResolver = inAppUriResolver;
            _webViewPopup = webViewPopup;
            _game = game;
            _networkStatusMonitor = networkStatusMonitor;
            _browser = browser;
            _surveyLink = dynamicConfig.Get<string>("rate_us:survey_link");
            _surveyAutoClose = dynamicConfig.Get<int>("rate_us:survey_auto_close_time");
            _surveyInPopUp = dynamicConfig.Get<bool>("rate_us:open_survey_in_popup");
        }

        protected override async void OnStart()
        {
            if (!StoreReviewRequestor.IsAvailable)
            {
                await TryShowRateUsPopup();
                return;
            }
            Complete(false);
        }

        private async Task TryShowRateUsPopup()
        {
            Log.Info(BaseCategory, "TryShowRateUsPopup");

            // When the rated and close-count gates pass, ApproveTrigger also advances the stored
            // trigger counter, so each call counts a trigger.
            bool shouldShowPopup = ApproveTrigger();
            var state = shouldShowPopup
                ? RateUsAfterBigWinStatus.Shown
                : RateUsAfterBigWinStatus.CancelledCountLimits;

            if (shouldShowPopup)
            {
                state = await ShowPopup(state);
            }

            // A confirmed survey is completed later by CheckResult's survey path, so it must not
            // complete here. Example: CancelledCountLimits reaches Complete(true), since only
            // NotShown yields false.
            if (state != RateUsAfterBigWinStatus.SurveyConfirmed)
            {
                Complete(state != RateUsAfterBigWinStatus.NotShown);
            }
        }

        private async Task<RateUsAfterBigWinStatus> ShowPopup(RateUsAfterBigWinStatus result)
        {
            RateUsAfterBigWinStatus popupResult = result;
            // Liveness is checked after the asset wait because the controller may stop meanwhile;
            // either failure logs an impression-fail event and returns the incoming state
            // unchanged.
            if (await RequestResources() && IsControllerAlive)
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(
                            ES.GameFeatureDialogImpressionSuccessEvent(((int)FeatureTypes.Rating).ToStringFast(),
                                ((int)FeatureIds.RateUs).ToStringFast(), 0.ToStringFast(), "n"))
                        .ApplyFunnel("rate_us_after_big_win")
                        .Build()
                );

                var popup = UIFactory.CreateAndInitialize<RateUsAfterBigWinPopup>();
                var operation = await this.ShowPopup(popup);

                // An operation that did not complete counts as closing the main screen, and
                // popupResult keeps the incoming Shown value.
                if (operation.IsCompleted)
                {
                    // CheckResult is async void and not awaited, so for SurveyConfirmed this
                    // method returns while connection retries and the web view are still running.
                    CheckResult(operation.Result);
                    popupResult = operation.Result;
                }
                else
                {
                    EnjoyingBigWinsDeclined();
                }
            }
            else
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(
                            ES.GameFeatureDialogImpressionFailEvent(((int)FeatureTypes.Rating).ToStringFast(),
                                ((int)FeatureIds.RateUs).ToStringFast(), 0.ToStringFast(), "0"))
                        .ApplyFunnel("rate_us_after_big_win")
                        .Build()
                );
            }

            return popupResult;
        }

        private async void CheckResult(RateUsAfterBigWinStatus result)
        {
            switch (result)
            {
                case RateUsAfterBigWinStatus.RateConfirmed:
                    RateConfirmed();
                    OpenStore();
                    break;
                case RateUsAfterBigWinStatus.RateDeclined:
                    RateDeclined();
                    break;
                case RateUsAfterBigWinStatus.SurveyConfirmed:
                    if (_surveyInPopUp)
                    {
                        // Shows the connection-lost popup up to three times while offline;
                        // cancelling one ends the flow with true without marking the survey
                        // filled.
                        var retriesCount = 3;
                        while (!_networkStatusMonitor.Status.IsConnected && retriesCount-- > 0)
                        {
                            var operation = await this.CreateAndShowPopup<Unit, Evtero.Scene.V3.AbstractNode>(OverlayFactory, () =>
                            {
                                var popup = UIFactory.CreateAndInitialize<ConnectionLostPopup>();
                                return popup.SetGenericErrorText();
                            });
                            if (operation.IsCancelled)
                            {
                                Complete(true);
                                return;
                            }
                        }

                        // Input is disabled and the game paused before the web view opens;
                        // WebViewPopupClosed, attached to Closed, restores both and completes the
                        // flow.
                        if (_networkStatusMonitor.Status.IsConnected)
                        {
                            SurveyConfirmed();
                            _game.Platform.TouchPanel.IsEnabled = false;
                            _game.Pause();
                            _webViewPopup.Closed += WebViewPopupClosed;
                            _webViewPopup.PageLoaded += WebViewPopupPageLoaded;
                            _webViewPopup.OpenUrl(_inAppUriResolver.Resolve(_surveyLink));
                        }
                        else
                        {
                            Complete(true);
                        }
                    }
                    else
                    {
                        // Browser path: WebViewPopupClosed is called directly, which re-enables
                        // input, resumes the game and completes with true.
                        _browser.BrowseUri(_surveyLink);
                        SurveyConfirmed();
                        WebViewPopupClosed();
                    }
                    break;
                case RateUsAfterBigWinStatus.SurveyDeclined:
                    SurveyDeclined();
                    break;
                case RateUsAfterBigWinStatus.Closed:
                    EnjoyingBigWinsDeclined();
                    break;
            }
        }

        /// <summary>
        /// Once the web view loads a URL not containing the survey link, the handler detaches
        /// itself so the timer starts only once, waits _surveyAutoClose seconds, then closes the
        /// popup.
        /// </summary>
        private async void WebViewPopupPageLoaded(string url)
        {
            if (!url.Contains(_surveyLink))
            {
                _webViewPopup.PageLoaded -= WebViewPopupPageLoaded;
                await Task.Delay(TimeSpan.FromSeconds(_surveyAutoClose));
                _webViewPopup.ClosePopup();
            }
        }

        private void WebViewPopupClosed()
        {
            _game.Platform.TouchPanel.IsEnabled = true;
            _game.Resume();
            Complete(true);
        }

		/// <summary>
		/// An earlier rating or filled survey blocks the prompt, and so does any of the three close
		/// counters reaching MaxCloseCount. Example: MaxCloseCount 3 and SurveyCloseCount 3 returns
		/// false even with the other counters at 0.
		/// </summary>
		private bool ApproveTrigger()
		{
			if (RateUsSettings.AlreadyRated || RateUsSettings.AlreadyFilledSurvey)
			{
				Log.Info(BaseCategory, "User has already rated the current app version");
				return false;
			}

			if (RateUsSettings.NewCloseCount >= RateUsSettings.MaxCloseCount
				|| RateUsSettings.SurveyCloseCount >= RateUsSettings.MaxCloseCount
				|| RateUsSettings.EnjoyingBigWinsCloseCount >= RateUsSettings.MaxCloseCount)
			{
				Log.Info(BaseCategory, $"Current close count '{RateUsSettings.NewCloseCount.Value}', for survey '{RateUsSettings.SurveyCloseCount.Value}' and for enjoying big wins {RateUsSettings.EnjoyingBigWinsCloseCount} >= Max close count '{RateUsSettings.MaxCloseCount}'");
				return false;
			}

			return CheckTriggersCount();
		}

		/// <summary>
		/// Each helper below pairs one analytics action with one persisted change: confirmations
		/// set flags that ApproveTrigger treats as permanent, declines increment counters compared
		/// against MaxCloseCount.
		/// </summary>
		private void SurveyConfirmed()
		{
			LogActionEvent(RateUsDialogType.NegativeRateUs, DialogActionType.ActionButton1);
			RateUsSettings.AlreadyFilledSurvey.Value = true;
		}

		private void SurveyDeclined()
		{
			LogActionEvent(RateUsDialogType.NegativeRateUs, DialogActionType.CloseButton);
			RateUsSettings.SurveyCloseCount.Value++;
		}

		private void EnjoyingBigWinsDeclined()
		{
			LogActionEvent(RateUsDialogType.MainScreen, DialogActionType.CloseButton);
			RateUsSettings.EnjoyingBigWinsCloseCount.Value++;
		}

		private void RateConfirmed()
		{
			LogActionEvent(RateUsDialogType.PositivateRateUs, DialogActionType.ActionButton1);
			RateUsSettings.AlreadyRated.Value = true;
		}

		private void RateDeclined()
		{
			LogActionEvent(RateUsDialogType.PositivateRateUs, DialogActionType.CloseButton);
			RateUsSettings.NewCloseCount.Value++;
		}

		/// <summary>
		/// Dialog and action enum values are sent as numeric strings under the rating feature and
		/// rate-us id, tagged with the rate_us_after_big_win funnel.
		/// </summary>
		private void LogActionEvent(RateUsDialogType dialogType, DialogActionType actionType)
		{
			_analytics.LogEvent(_analytics.CreateEventBuilder(
					ES.GameFeatureDialogUserActionEvent(((int)FeatureTypes.Rating).ToStringFast(),
						((int)FeatureIds.RateUs).ToStringFast(), ((int)dialogType).ToStringFast(), ((int)actionType).ToStringFast(), "n"))
				.ApplyFunnel("rate_us_after_big_win")
				.Build()
			);
		}
	}
}
