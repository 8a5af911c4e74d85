/*
 * Shares a gift event, either directly or after a registration information popup, depending on the
 * login mode. Social-network logins go straight to the sharing manager. Other logins get the popup
 * with the sharing object attached. In one overload the popup is created as a child of an existing
 * controller; in the other it is built in a given view context.
 */
using System.Threading.Tasks;
using Evtero;
using Core;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using XLog;

namespace BRITEVEX.Shared.Gifts.Command
{
    public class ShareGiftCommand : CommandBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ShareGiftCommand));

        private readonly GiftSharingManager _sharingManager;
        private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;

        public ShareGiftCommand(GiftSharingManager sharingManager, GameSession gameSession,
            ControllerFactory controllerFactory)
        {
            _sharingManager = sharingManager;
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
        }

        public async Task Execute(ControllerBase controller, SharingBase sharing, IOverlayFactory overlayFactory = null)
        {
            Log.Debug(LogCategory.Feature, "Executing command...");

            // předejít výzvám k registraci při sdílení pouze pro hosty
            if (_gameSession.LoginMode == LoginMode.SocialNetwork)
            {
                // ShareSafe is async void, so Execute returns before the share completes and
                // callers cannot await it or observe its outcome.
                ShareSafe(sharing);
                return;
            }

            await controller.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoForSharingPopup>, Unit>(
                _controllerFactory,
                overlayFactory,
                c => c.Sharing = sharing);
        }

        public async Task Execute(SharingBase sharing, IViewContext viewContext)
        {
            if (_gameSession.LoginMode == LoginMode.SocialNetwork)
            {
                ShareSafe(sharing);
                return;
            }

            // The popup is created through the controller factory and given the sharing payload
            // and the view context, then built asynchronously before it is started.
            var controller = await new SYDENOR.Common.Controllers.ControllerBuilder<RegistrationInfoPopupController<RegistrationInfoForSharingPopup>>(
                    _controllerFactory.CreateSmallController<RegistrationInfoPopupController<RegistrationInfoForSharingPopup>>())
                .Set(c => c.Sharing = sharing)
                .WithContext(viewContext)
                .BuildAsync();
            controller.Start();
            // Stop and Dispose run in finally, so the popup is torn down whether its Result
            // completes or faults.
            try
            {
                await controller.Result;
            }
            finally
            {
                controller.Stop();
                controller.Dispose();
            }
        }

        /// <summary>
        /// Only AppException is caught and logged as a warning. The sharing event name is logged
        /// before the share starts and again on failure.
        /// </summary>
        private async void ShareSafe(SharingBase sharing)
        {
            Log.Info(LogCategory.Feature, $"Share gift {sharing.Event}");
            try
            {
                await _sharingManager.Share(sharing);
            }
            catch (AppException ex)
            {
                Log.Warn(LogCategory.Feature, $"Sharing {sharing.Event} failed", ex);
            }
        }
    }
}
