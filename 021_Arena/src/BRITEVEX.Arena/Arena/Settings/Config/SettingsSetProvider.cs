/*
 * Decides which settings entries are shown and in what order. Payment and OneConnect availability
 * are read once in the constructor. The push, notification, gift, jackpot and segment checks are
 * evaluated on every GetSettings call. The result always has six fixed entries, the first being
 * OneConnect or None. Up to six optional entries sit at fixed positions, so the array holds
 * between 6 and 12 items.
 */
using System.Collections.Generic;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Jackpot.Extensions;
using SM.Segmentation.API;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.OneConnect.Model;
using BRITEVEX.Shared.OneConnect.Service;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Arena.Settings.Config
{
    public class SettingsSetProvider : ISettingsSetProvider
    {
        private readonly bool _isPaymentSettingsAvailable;
        private readonly bool _isOneConnectEnabled;
        private readonly IFeatureProvider _featureProvider;
        private readonly IPushService _pushService;
        private readonly LocalNotificationsSettings _notificationsSettings;
        private readonly GiftAfterPurchaseSettings _giftSettings;
        private readonly JackpotRepository _jackpotRepo;

        public SettingsSetProvider(
            IOneConnectService oneConnectService,
            ISocialNetworkProfileProvider socialNetworkProfileProvider,
            IOneConnectProfileProvider oneConnectProfileProvider,
            IPaymentSettingsPopupProvider paymentSettingsPopupProvider,
            IFeatureProvider featureProvider,
            IPushService pushService,
            LocalNotificationsSettings notificationsSettings,
            GiftAfterPurchaseSettings giftSettings,
            JackpotRepository jackpotRepo)
        {
            _isPaymentSettingsAvailable = paymentSettingsPopupProvider.IsAvailable;
            // OneConnect needs the feature enabled and also either no social network profile or an
            // existing OneConnect profile. For example, a social profile with a null OneConnect
            // profile gives false.
            _isOneConnectEnabled = oneConnectService.IsFeatureEnabled && (socialNetworkProfileProvider.NetworkProfile == null || oneConnectProfileProvider.NetworkProfile != null);
            _featureProvider = featureProvider;
            _pushService = pushService;
            _notificationsSettings = notificationsSettings;
            _giftSettings = giftSettings;
            _jackpotRepo = jackpotRepo;
        }

        public SettingsType[] GetSettings()
        {
            var settingsTypeCollection = new List<SettingsType>();
            // The first slot is always filled, with None when OneConnect is off, so later entries
            // keep the same offset.
            settingsTypeCollection.Add(_isOneConnectEnabled ? SettingsType.OneConnect : SettingsType.None);

            if (_isPaymentSettingsAvailable)
            {
                settingsTypeCollection.Add(SettingsType.PaymentSettings);
            }
            settingsTypeCollection.Add(SettingsType.Sounds);
            settingsTypeCollection.Add(SettingsType.Vibration);
            // A null gift settings object counts as unavailable.
            if (_giftSettings?.IsFeatureAvailableWithoutSettings ?? false)
            {
                settingsTypeCollection.Add(SettingsType.GiftAfterPurchase);
            }
            // Either remote push support or local notification support is enough to show
            // Notifications.
            if (_pushService.IsSupported || _notificationsSettings.IsLocalNotificationsSupported)
            {
                settingsTypeCollection.Add(SettingsType.Notifications);
            }
            settingsTypeCollection.Add(SettingsType.InviteFriend);
            settingsTypeCollection.Add(SettingsType.RemoveGames);
            // Automatic game deletion appears only for players in a segment with
            // Settings_SessionBasedRemoval enabled.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.Settings_SessionBasedRemoval))
            {
                settingsTypeCollection.Add(SettingsType.DeleteGamesAutomatically);
            }
            settingsTypeCollection.Add(SettingsType.ScreenLockDuringAutoSpin);
            // A null repository, a null feature or a disabled feature all hide jackpot
            // announcements.
            if (_jackpotRepo?.Feature?.IsEnabled == true)
            {
                settingsTypeCollection.Add(SettingsType.JackpotAnnouncements);
            }
            // PersonalizedAds is last whenever present, because it is checked after every other
            // entry.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.Settings_AdPersonalization))
            {
                settingsTypeCollection.Add(SettingsType.PersonalizedAds);
            }

            return settingsTypeCollection.ToArray();
        }
    }
}
