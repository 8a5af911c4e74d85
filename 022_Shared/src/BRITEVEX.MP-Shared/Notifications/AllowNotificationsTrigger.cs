/*
 * Decides whether to ask the player to allow push notifications, then runs the ask. CheckTrigger
 * first calls ShouldBeProcessed, a chain of gates covering the feature flag, the current setting,
 * the source and tutorial state, the OS state and the re-ask cooldown; only a Yes lets it
 * continue. The answer comes either from the caller's bool or from a popup. It is written to the
 * shared NotificationsEnabled app setting, logged to analytics and handed to ShowSettings, which
 * may wait for the OS dialog and propose OS-level registration. The persisted check count, last
 * check time and first-login flag carry state across calls and sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Tutorial.Api;
using BRITEVEX.Tutorial.Api.Command;
using BRITEVEX.CommonViews.Contracts;
using UIFactory = SYDENOR.Common.View.UIFactory;

namespace BRITEVEX.Shared.Notifications
{
    public class AllowNotificationsTrigger : IAllowNotificationsTrigger
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("AllowNotificationsTrigger");

        private readonly IAppSettings _appSettings;
        private readonly AllowNotificationsSettings _settings;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly IPushService _pushService;
        private readonly RenvatraAnalytics _analytics;
        private readonly ICommandFactory _commandFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;

        public AllowNotificationsTrigger(IAppSettings appSettings,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IFeatureProvider featureProvider,
            IPushService pushService,
            RenvatraAnalytics analytics,
            AllowNotificationsSettings settings,
            ICommandFactory commandFactory,
            IRemoteAssetsHandler assetsHandler)
        {
            _commandFactory = commandFactory;
            _analytics = analytics;
            _pushService = pushService;
            _settings = settings;
            _appSettings = appSettings;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _featureProvider = featureProvider;
            _assetsHandler = assetsHandler;
        }

        /// <summary>
        /// Persisted first-login flag. The login and onboarding gates clear it the first time they
        /// see it set.
        /// </summary>
        protected virtual bool IsFirstLogin
        {
            get => _settings.FirstLogin.Value;
            set => _settings.FirstLogin.Value = value;
        }

        protected virtual bool IsNotificationsEnabled
        {
            // An unset setting counts as disabled here, so a player who was never asked passes
            // this check the same way as one who declined.
            get => _appSettings.NotificationsEnabled.HasValue && _appSettings.NotificationsEnabled.Value;
            set => _appSettings.NotificationsEnabled.Value = value;
        }

        /// <summary>
        /// Number of completed popups. It grows only in GetNewPushNotificationPopupResult and
        /// drives both the permanent cooldown limit and which ReaskIn delay applies.
        /// </summary>
        protected virtual int AllowNotificationsCheckCount
        {
            get => _settings.AllowNotificationsCheckCount.Value;
            set => _settings.AllowNotificationsCheckCount.Value = value;
        }

        protected virtual DateTime AllowNotificationsLastCheck
        {
            get => _settings.AllowNotificationsLastCheck;
            set => _settings.AllowNotificationsLastCheck = value;
        }

        /// <summary>
        /// Re-ask delays indexed by check count. The last entry repeats once the count passes the
        /// end of the list.
        /// </summary>
        protected virtual List<TimeSpan> ReaskIn => _settings.ReaskIn;

        /// <summary>
        /// Check count at which the popup stops being offered for good.
        /// </summary>
        protected virtual int CooldownAfter => _settings.CooldownAfter;

        /// <summary>
        /// advancePushEnabledResult lets the caller supply the answer and skip the popup. In that
        /// case the check count and last check time are left unchanged.
        /// </summary>
        public async Task CheckTrigger(IControllerBase controller, 
            AllowNotificationsSource source, 
            IViewContext context = null, 
            bool? advancePushEnabledResult = null)
        {
            ShouldBeProcessedResult shouldBeProcessedResult = ShouldBeProcessed(source);
            // Only a Yes from the gate chain goes on. Anything else returns without showing UI or
            // touching the notifications setting.
            if (shouldBeProcessedResult == ShouldBeProcessedResult.No || shouldBeProcessedResult == ShouldBeProcessedResult.None) return;

            Log.Info($"Processing trigger - {source}");

            YesNoPopupResult result = GetResult(advancePushEnabledResult);
            // Unknown means the caller gave no answer, so the popup is tried. It can still come
            // back Unknown (for MegaBonus or an incomplete popup), and then nothing is stored.
            if (result == YesNoPopupResult.Unknown)
            {
                result = await GetNewPushNotificationPopupResult(controller, source, context);
            }

            if (result != YesNoPopupResult.Unknown)
            {
                Log.Info($"User selected - {result}");
                bool forceShowSettings = false;
                // This must be read before the setting is written below. Forcing the settings step
                // applies only when this is the first stored answer and the OS already reports
                // notifications enabled.
                if (!_appSettings.NotificationsEnabled.HasValue)
                {
                    forceShowSettings = _pushService.IsEnabledInOSSettings() == PushNotificationsState.Enabled;
                }
                // Any answer other than Yes stores false.
                IsNotificationsEnabled = result == YesNoPopupResult.Yes;
                LogNotificationsEnabledState();
                await ShowSettings(source, _appSettings.NotificationsEnabled.Value, forceShowSettings, controller);
            }
        }

        /// <summary>
        /// Maps null to Unknown, true to Yes and false to No.
        /// </summary>
        private YesNoPopupResult GetResult(bool? advancePushEnabledResult)
        {
            return advancePushEnabledResult == null
                ? YesNoPopupResult.Unknown
                : (advancePushEnabledResult.Value ? YesNoPopupResult.Yes : YesNoPopupResult.No);
        }

        private async Task<YesNoPopupResult> GetNewPushNotificationPopupResult(IControllerBase controller, AllowNotificationsSource source, IViewContext context)
        {
            Log.Info("New Push Notification flow feature is enabled");

            // MegaBonus never shows the popup, so it always yields Unknown and the trigger ends
            // without storing anything.
            if (source != AllowNotificationsSource.MegaBonus)
            {
                var pushResult = await ShowPushNotificationsPopup(controller, source, context);

                // Only a completed popup counts toward the cooldown. The count and UTC time
                // written here feed ShouldBeProcessedTemporaryCooldown on later calls.
                if (pushResult.IsCompleted)
                {
                    AllowNotificationsCheckCount++;
                    AllowNotificationsLastCheck = DateTime.UtcNow;
                    return pushResult.Result;
                }
            }

            return YesNoPopupResult.Unknown;
        }

        /// <summary>
        /// Exact match only: with AtLevel 5, level 5 passes and level 6 does not.
        /// </summary>
        public bool IsAppropriateLevel(int level)
        {
            return level == _settings.AtLevel;
        }

        private async Task ShowSettings(AllowNotificationsSource source, bool result, bool forceShowSettings, IControllerBase controller)
        {
            Log.Info($"Check to show settings");
            // Nothing happens for a declined answer or with SPinningIntegration off, so
            // OSDialogWasShown and UserAlreadyAgreedForNotifications stay as they were.
            if (result == true && _featureProvider.IsSegmentIdEnabled(GameFeature.SPinningIntegration))
            {
                Log.Info("Dialog to send user to setting or instruction popup should appear");

                PushNotificationsState newState = _pushService.IsEnabledInOSSettings();
                // Waits when forced, or on the first pass if the OS state is readable. This gives
                // the user time to answer the system dialog before the state is read again.
                if (forceShowSettings || (_settings.OSDialogWasShown.Value == false && newState != PushNotificationsState.Unknown))
                {
                    Log.Info($"Await to allow user to select if he wants receive or not notifications - {_settings.WaitBeforeShowingSetting}");

                    // Checked before OSDialogWasShown is set below, so the previous-session flag
                    // is set only on the first pass.
                    if (_settings.OSDialogWasShown.Value == false)
                    {
                        _appSettings.OSDialogWasShownInPreviousSession.Value = true;
                    }

                    // The overlay stays up for the whole wait and goes away when the using block
                    // disposes it.
                    using (_overlayFactory.Show(controller.ViewContext))
                    {
                        await GameTimer.Wait(_settings.WaitBeforeShowingSetting, controller.ViewContext.View.GetFramePulse());
                    }
                }

                _settings.OSDialogWasShown.Value = true;
                // Re-read after the wait so the decision below sees the user's choice in the OS
                // dialog.
                newState = _pushService.IsEnabledInOSSettings();

                Log.Info($"PushNotificationsEnabled in OS settings - {newState}");
                
                // The onboarding tutorial never gets the manual-registration proposal. Other
                // sources get it when the OS reports Disabled or when the step is forced.
                if (source != AllowNotificationsSource.OnBoardingTutorial && 
                    (newState == PushNotificationsState.Disabled || forceShowSettings))
                {
                    Log.Info("Propose manual registration from OS settings");
                    _pushService.ProposeManualRegistration();
                }

                _settings.UserAlreadyAgreedForNotifications.Value = true;
            }
        }

        /// <summary>
        /// Gates run in a fixed order, and the first one returning something other than None
        /// decides; None means the gate has no opinion. Login and OnBoardingTutorial always get Yes
        /// or No from the source gate, so the OS-state and cooldown gates apply only to other
        /// sources.
        /// </summary>
        protected ShouldBeProcessedResult ShouldBeProcessed(AllowNotificationsSource source)
        {
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.SPinningIntegration))
            {
                return ShouldBeProcessedResult.No;
            }

            if (IsNotificationsEnabled)
            {
                return ShouldBeProcessedResult.No;
            }

            ShouldBeProcessedResult shouldBeProcessedBySource = ShouldBeProcessedBySource(source);
            if (shouldBeProcessedBySource != ShouldBeProcessedResult.None)
            {
                return shouldBeProcessedBySource;
            }

            ShouldBeProcessedResult shouldBeProcessedNotificationsState = ShouldBeProcessedNotificationsState();
            if (shouldBeProcessedNotificationsState != ShouldBeProcessedResult.None)
            {
                return shouldBeProcessedNotificationsState;
            }

            ShouldBeProcessedResult shouldBeProcessedTemporaryCooldown = ShouldBeProcessedTemporaryCooldown();
            if (shouldBeProcessedTemporaryCooldown != ShouldBeProcessedResult.None)
            {
                return shouldBeProcessedTemporaryCooldown;
            }

            return ShouldBeProcessedResult.Yes;
        }

        private ShouldBeProcessedResult ShouldBeProcessedBySource(AllowNotificationsSource source)
        {
            switch (source)
            {
                case AllowNotificationsSource.Login:
                    return ShouldBeProcessedOnLogin();
                case AllowNotificationsSource.OnBoardingTutorial:
                    return ShouldBeProcessedOnBoarding();
                // Any other source is blocked while a blocking registration tutorial is available.
                // Otherwise it returns None and leaves the decision to the later gates.
                default:
                    if (IsOnBoardingTutorialAvailable())
                    {
                        return ShouldBeProcessedResult.No;
                    }

                    break;
            }

            return ShouldBeProcessedResult.None;
        }

        private ShouldBeProcessedResult ShouldBeProcessedOnLogin()
        {
            // The first login without an available tutorial clears IsFirstLogin and returns Yes,
            // unless Feature1174 is enabled. A first login while the tutorial is available also
            // clears the flag but returns No, leaving the ask to the onboarding source; every
            // later login returns No.
            if (IsFirstLogin && !IsOnBoardingTutorialAvailable())
            {
                IsFirstLogin = false;
                if (!_featureProvider.IsSegmentIdEnabled(GameFeature.Feature1174_DisableAllowNotificationsPopupAfterLogInWithoutTutorial))
                {
                    return ShouldBeProcessedResult.Yes;
                }
                else
                {
                    return ShouldBeProcessedResult.No;
                }
            }
            
            if (IsFirstLogin)
            {
                IsFirstLogin = false;
            }

            return ShouldBeProcessedResult.No;
        }

        private bool IsOnBoardingTutorialAvailable()
        {
            // Checks the registration-reminder blocking tutorials through the command factory.
            // Both the source gates and the default case rely on it.
            return _commandFactory.Get<IIsAtLeastOneTutorialAvailableCommand>().Execute(
                TutorialType.BlockingTutorialsOfRegistrationReminders
            );
        }

        private ShouldBeProcessedResult ShouldBeProcessedOnBoarding()
        {
            // Returns Yes whenever a tutorial is available, bypassing the cooldown. It also clears
            // IsFirstLogin so the login path won't ask again.
            if (IsOnBoardingTutorialAvailable())
            {
                if (IsFirstLogin)
                {
                    IsFirstLogin = false;
                }
                return ShouldBeProcessedResult.Yes;
            }
            
            return ShouldBeProcessedResult.No;
        }

        private ShouldBeProcessedResult ShouldBeProcessedNotificationsState()
        {
            // Acts only when the setting is already true. It returns No if the OS also reports
            // Enabled or cannot report, and otherwise None so the cooldown gate decides.
            if (IsNotificationsEnabled)
            {
                PushNotificationsState pushNotificationsState = _pushService.IsEnabledInOSSettings();
                if (pushNotificationsState == PushNotificationsState.Enabled)
                {
                    Log.Info($"Notifications are already enabled in the system");
                    return ShouldBeProcessedResult.No;
                }
                if (pushNotificationsState == PushNotificationsState.Unknown)
                {
                    Log.Info($"Cannot check if notification are enabled");
                    return ShouldBeProcessedResult.No;
                }
            }

            return ShouldBeProcessedResult.None;
        }

        private ShouldBeProcessedResult ShouldBeProcessedTemporaryCooldown()
        {
            // Once the completed-popup count reaches CooldownAfter, the trigger stays off; this
            // class only ever increases the count.
            if (AllowNotificationsCheckCount >= CooldownAfter)
            {
                Log.Info($"Feature is in permanent cooldown");
                return ShouldBeProcessedResult.No;
            }

            // Example: with ReaskIn of 1, 3 and 7 days, count 1 gives 3 days, and count 4 falls
            // past the end and uses the last entry, 7 days.
            TimeSpan cooldownDuration = AllowNotificationsCheckCount < ReaskIn.Count
                ? ReaskIn[AllowNotificationsCheckCount]
                : ReaskIn[ReaskIn.Count - 1];

            // Returns None rather than Yes, so passing the cooldown lets ShouldBeProcessed fall
            // through to its final Yes.
            return (DateTime.UtcNow - AllowNotificationsLastCheck >= cooldownDuration)
                ? ShouldBeProcessedResult.None
                : ShouldBeProcessedResult.No;
        }

        private async Task<OperationResult<YesNoPopupResult>> ShowPushNotificationsPopup(IControllerBase controller, AllowNotificationsSource source, IViewContext context)
        {
            var result = new OperationResult<YesNoPopupResult>();

            // The source is reported to analytics as its numeric enum value.
            var sourceStr = ((int)source).ToString();
            // The popup's asset bundle must load first. On failure, or when the controller is
            // stopping, only an impression-fail event is logged and the freshly built result is
            // returned.
            var assetBundleRequestSuccess = await _assetsHandler.RequestAndWait("push_notification_popups", controller.StopToken, controller.ViewContext, _overlayFactory);
            if (assetBundleRequestSuccess && !controller.StopToken.IsCancellationRequested)
            {
                var pushNotificationsPopup = _uiFactory.CreateAndInitialize<Notifications.View.PushNotificationsPopup>().ShowAt(source);
                _analytics.LogEvent(_analytics.CreateEventBuilder(PushNotificationEvents.PushNotificationImpressionSuccess(sourceStr)).ApplyFunnel("push_notification").Build());
                result = await controller.ShowPopup(pushNotificationsPopup, context);
                // The user-action event sends 1 only for a completed Yes. A No and an incomplete
                // popup both send 0.
                _analytics.LogEvent(_analytics.CreateEventBuilder(PushNotificationEvents.PushNotificationUserAction(sourceStr, result.IsCompleted && result.Result == YesNoPopupResult.Yes ? "1" : "0")).ApplyFunnel("push_notification").Build());
            }
            else
            {
                _analytics.LogEvent(_analytics.CreateEventBuilder(PushNotificationEvents.PushNotificationImpressionFail(sourceStr, "0")).ApplyFunnel("push_notification").Build());
            }

            return result;
        }

        private void LogNotificationsEnabledState()
        {
            // Reads the value CheckTrigger just wrote and reports it under the loading funnel.
            var result = IsNotificationsEnabled ? "enabled" : "disabled";
            _analytics.LogEvent(_analytics.CreateEventBuilder(ES.NotificationsEnabledChangedEvent(nameof(AllowNotificationsTrigger), result)).ApplyFunnel("loading").Build());
        }
    }
}
