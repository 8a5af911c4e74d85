/*
 * Reacts to tournament wins while the controller is started. Depending on a segment-gated feature
 * flag, each win is shown either as a queued in-game notification or as a popup whose remote
 * assets are loaded first, and the win amount goes to the balance updater. If the player closes
 * the notification or claims the popup, and the controller is still alive, a sharing command is
 * sent with the amount and the player's first name. Results of awaited steps are acted on only
 * while IsControllerAlive holds.
 */
using System.Threading.Tasks;
using EventBus.Extensions.RemoteApi;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Contracts.ABTesting;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Feature;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Contracts;
using BRITEVEX.Tournamania.API.Model;
using BRITEVEX.Shared.Tournamania.Views;
using XLog;

namespace BRITEVEX.Arena.Arena.Arena
{
    using SharingPopupResult = BRITEVEX.Shared.Tournamania.Views.SharingPopupResult;
    public class TournamaniaWinMonitorController : UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TournamaniaWinMonitorController");

        private readonly IBalanceUpdater _balanceUpdater;
        private readonly ITournamaniaService _tournamaniaService;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IFeatureProvider _featureProvider;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly GenericCommandProxy _commandProxy;
        private readonly IInGameNotificationsRepositoryProducer _inGameNotificationsRepository;
        private readonly IGamerSettings _gamerSettings;

        public TournamaniaWinMonitorController(
            IUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IBalanceUpdater balanceUpdater,
            ITournamaniaService tournamaniaService,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
            IRemoteAssetsHandler assetsHandler,
            IFeatureProvider featureProvider,
            ISocialNetworkProfileProvider socialNetworkProfileProvider,
            GenericCommandProxy commandProxy,
            IGamerSettings gamerSettings)
            : base(uiFactory, overlayFactory)
        {
            _balanceUpdater = balanceUpdater;
            _tournamaniaService = tournamaniaService;
            _inGameNotificationsRepository = inGameNotificationsRepository;
            _assetsHandler = assetsHandler;
            _featureProvider = featureProvider;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _commandProxy = commandProxy;
            _gamerSettings = gamerSettings;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // The subscription is made on start and removed on stop, so wins raised while the
            // controller is stopped are not handled here; the two calls must stay paired to avoid
            // a second handler.
            _tournamaniaService.TournamentWon += OnTournamentWon;
        }

        protected override void OnStop()
        {
            _tournamaniaService.TournamentWon -= OnTournamentWon;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Being async void, this handler is not awaited by the event source, which cannot observe
        /// its failures.
        /// </summary>
        private async void OnTournamentWon(HistoryItemLight winInfo)
        {
            // The flag picks the path; each path returns true only when the win was accepted
            // (notification Closed, popup Claim), and only then does sharing follow.
            bool balanceUpdated = _featureProvider.IsSegmentIdEnabled(GameFeature.Facelift_InGameNotificationsFeature)
                ? await ShowTournamentWonNotification(winInfo)
                : await ShowTournamentWonPopup(winInfo);
            if (IsControllerAlive && balanceUpdated)
            {
                await Share(winInfo);
            }
        }

        private async Task<bool> ShowTournamentWonNotification(HistoryItemLight winInfo)
        {
            InGameNotificationResult result = await ShowTournamentNotification(winInfo);
            // The balance is updated once the notification finishes, whatever its result, as long
            // as the controller is alive.
            if (IsControllerAlive)
            {
                UpdateBalance(winInfo.amount);
            }

            // Only a Closed result counts as accepted; any other InGameNotificationResult skips
            // sharing.
            return result == InGameNotificationResult.Closed;
        }

        private Task<InGameNotificationResult> ShowTournamentNotification(HistoryItemLight winInfo)
        {
            Log.Info(LogCategory.Feature, "Show Tournament won notification for contest " + winInfo.contestName);

            // The rank goes into the title, and the won amount is attached as tournament-specific
            // additional data.
            InGameNotificationModel data = new InGameNotificationModel
            {
                ValueInTitle = winInfo.rank,
                Type = InGameNotificationType.Tournamania,
            };

            data.SetAdditionalData(new InGameNotificationTournamentData
            {
                TournamaniaWonAmount = winInfo.amount
            });

            // The returned task completes when the queued notification has finished, not when it
            // is queued.
            return _inGameNotificationsRepository.AddToQueueAndWait(data);
        }

        private void UpdateBalance(double amount)
        {
            // The amount is passed with a fixed 500, while the popup path passes the duration
            // reported by its balance animator.
            _balanceUpdater.DecreaseDelta(amount, 500);
        }

        private async Task<bool> ShowTournamentWonPopup(HistoryItemLight winInfo)
        {
            Log.Info(LogCategory.Feature, "Show Tournament won popup for contest " + winInfo.contestName);

            // The popup's remote assets must load first; if loading fails or the controller stops
            // meanwhile, the method returns false with no popup and no balance change.
            bool isTournamentWonPopupLoaded = await _assetsHandler.RequestAndWait("tournamania", StopToken, ViewContext, OverlayFactory);
            if (IsControllerAlive && isTournamentWonPopupLoaded)
            {
                var popupCreationResult = await this.CreateAndShowPopup<SharingPopupResult, AbstractNode>(
                    OverlayFactory,
                    () =>
                    {
                        TournamentWonPopup popup = UIFactory
                            .CreateAndInitialize<TournamentWonPopup>()
                            .WithData(winInfo)
                            .WithShareValueHolder(_gamerSettings.ShareCheckboxStateChecked);

                        // On this path the balance changes only when the popup's animator raises
                        // RunUpdateBalance, using the duration it supplies.
                        popup.BalanceIndicationAnimator.RunUpdateBalance += (duration) =>
                        {
                            _balanceUpdater.DecreaseDelta(winInfo.amount, duration);
                        };

                        return popup;
                    },
                    null,
                    SYDENOR.Common.UI.ViewContext.ShowingBehaviors<AbstractNode>.InvisibleShowingBehavior()
                );

                // Accepted only when the popup task has completed with Claim; a popup ending with
                // any other result returns false, so nothing is shared.
                return popupCreationResult.IsCompleted && popupCreationResult.Result == SharingPopupResult.Claim;
            }

            return false;
        }

        private Task Share(HistoryItemLight winInfo)
        {
            // The share payload pairs the won amount with the profile's first name and is sent
            // through the proxy as the Share command of SM.Sharing, with the view context, the
            // stop token and a special-event registration-reminder trigger.
            ContestWinSharing winSharing = new ContestWinSharing(winInfo.amount, _socialNetworkProfileProvider.FirstName);

            return _commandProxy.Execute("SM.Sharing", "Share",
                new ShareParams(winSharing, ViewContext, StopToken, RegistrationReminderTriggers.SpecialEvent));
        }
    }
}
