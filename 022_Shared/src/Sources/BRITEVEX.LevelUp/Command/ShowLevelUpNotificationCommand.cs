/*
 * Queues a level-up notification, waits for the user's outcome and acts on it. The model's view
 * factory builds either the extended or the plain view, depending on a segment feature, and fills
 * it with level, balance, promotion and status data. After the queue returns, a share-button
 * result starts gift-coupon sharing, and a plain Shown result updates the balance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Contracts.View;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.LevelUp.API.Command;
using BRITEVEX.LevelUp.API.Model;
using BRITEVEX.LevelUp.View;
using BRITEVEX.RegistrationReminders.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Trs.API.Contracts.Service;

namespace BRITEVEX.LevelUp.Command
{
    public class ShowLevelUpNotificationCommand : IShowLevelUpNotificationCommand
    {
        private readonly ILoyaltyService _loyaltyService;
        private readonly IInGameNotificationsRepositoryProducer _notificationsRepositoryProducer;
        private readonly ITrsService _trsService;
        private readonly IFeatureProvider _featureProvider;
        private readonly GenericCommandProxy _commandProxy;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;

        public ShowLevelUpNotificationCommand(
            ILoyaltyService loyaltyService,
            IInGameNotificationsRepositoryProducer notificationsRepositoryProducer,
            ITrsService trsService,
            IFeatureProvider featureProvider,
            GenericCommandProxy commandProxy,
            ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            _loyaltyService = loyaltyService;
            _notificationsRepositoryProducer = notificationsRepositoryProducer;
            _trsService = trsService;
            _featureProvider = featureProvider;
            _commandProxy = commandProxy;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
        }

        /// <summary>
        /// Waits until the queue reports how the notification ended; if the controller was stopped
        /// in the meantime, nothing else runs. ButtonClicked leads to sharing and Shown calls
        /// updateBalance(0), while any other result does nothing.
        /// </summary>
        public async Task Execute(IControllerBase controller, LevelUpPopupInfo info,
            LevelUpPromotionData promotionData, Action<int> updateBalance)
        {
            var result =
                await
                    _notificationsRepositoryProducer.AddToQueueAndWait(CreateNotificationModel(info, promotionData,
                        updateBalance));

            if (controller.StopToken.IsCancellationRequested)
            {
                return;
            }

            if (result == InGameNotificationResult.ButtonClicked)
            {
                // The share payload carries the level, the coins and the share token stored for
                // LevelUpSharing.Event, plus the profile's first name.
                var sharing = new LevelUpSharing(info.Level, info.CoinsGift, info.ShareTokens.GetShareTokenForEvent(LevelUpSharing.Event));
                sharing.UserName = _socialNetworkProfileProvider.FirstName;

                // The sharing command is addressed by module and name strings through the proxy
                // and receives the controller's view context and stop token.
                await
                    _commandProxy.Execute("SM.Sharing", "ShareGiftCoupon",
                        new ShareGiftCouponParams(sharing, controller.ViewContext, controller.StopToken,
                            RegistrationReminderTriggers.ShareGift));
            }
            else if (result == InGameNotificationResult.Shown)
            {
                updateBalance(0);
            }
        }

        private InGameNotificationModel CreateNotificationModel(LevelUpPopupInfo info, LevelUpPromotionData promotionData, Action<int> updateBalance)
        {
            return new InGameNotificationModel()
            {
                Type = InGameNotificationType.LevelUp,
                AssetTag = "level_up_notification",
                ViewFactory = async (uiFactory, token) =>
                {
                    var notificationView = await CreateLevelUpNotification(uiFactory, token);

                    if (token.IsCancellationRequested)
                    {
                        return null;
                    }

                    // WithInfo comes before ApplyTotalRewardsSocialView because the latter reads
                    // TrsPoints from the stored info. The balance updater must be set here, since
                    // the view invokes it when its coin animation starts.
                    notificationView.WithInfo(info);
                    notificationView.SetBalanceUpdater(updateBalance);
                    notificationView.SetPromotionData(promotionData);

                    // The status block is added only when the Trs service is enabled and neither
                    // it nor the loyalty service is in maintenance.
                    if (_trsService.Enabled && !_loyaltyService.IsMaintenance && !_trsService.IsMaintenance)
                    {
                        notificationView.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus);
                    }

                    return notificationView;
                }
            };
        }

        /// <summary>
        /// Both view types are returned as LevelUpNotificationBase, so the factory above configures
        /// either one the same way.
        /// </summary>
        private async Task<LevelUpNotificationBase> CreateLevelUpNotification(IUIFactory uiFactory, CancellationToken token)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.CrossPromoLevelUp))
            {
                return await uiFactory.CreateAndInitializeAsync<ExtendedLevelUpNotificationView>(token);
            }
            return await uiFactory.CreateAndInitializeAsync<LevelUpNotification>(token);
        }
    }
}
